// Stand-in for Unity's GameObject (UnityEngine): a named holder of components, always with a Transform; activating it
// wakes its scripts, deactivating it disables them and stops their coroutines.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfField = true;
		[NonSerialized] Transform transformField;

		public GameObject(string name) {
			this.name = name;
			tag = "Untagged";
			PlayerLoop.objects.Add(this);
			transformField = (Transform)Attach(new Transform());
		}

		public Transform transform {
			get { return transformField; }
		}

		public int layer { get; set; }
		public string tag { get; set; }

		public bool activeSelf {
			get { return activeSelfField; }
		}

		public bool activeInHierarchy {
			get { return activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			UpdateActivation();
		}

		// Lets every component below here catch up with whether it is now active (Awake, OnEnable, OnDisable).
		internal void UpdateActivation() {
			foreach (Component c in components.ToArray())
				c.UpdateState();
			for (int i = 0; i < transformField.childCount; i++)
				transformField.GetChild(i).gameObject.UpdateActivation();
		}

		internal Component Attach(Component c) {
			c.gameObjectField = this;
			components.Add(c);
			PlayerLoop.components.Add(c);
			return c;
		}

		// The types a RequireComponent names come first; Awake and OnEnable run at once when active in the hierarchy.
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(componentType, true));
			c.UpdateState();
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		// Depth first from this object, on active objects only.
		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) {
			if (!activeInHierarchy)
				return;
			found.AddRange(GetComponents<T>());
			for (int i = 0; i < transformField.childCount; i++)
				transformField.GetChild(i).gameObject.CollectInChildren(found);
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		// Calls the method of that name on every script here, whatever its access.
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Call(methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Its scripts are disabled, then told of their end, then the whole hierarchy below turns null.
		internal override void DestroyNow() {
			if (destroyed)
				return;
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			foreach (GameObject go in tree)
				foreach (Component c in go.components.ToArray()) {
					c.dying = true;
					c.UpdateState();
				}
			transformField.Link(null);
			foreach (GameObject go in tree)
				foreach (Component c in go.components.ToArray())
					c.Finish();
			foreach (GameObject go in tree) {
				PlayerLoop.objects.Remove(go);
				go.destroyed = true;
			}
		}

		void Collect(List<GameObject> tree) {
			tree.Add(this);
			for (int i = 0; i < transformField.childCount; i++)
				transformField.GetChild(i).gameObject.Collect(tree);
		}
	}
}
