// Stand-in for Unity's Component (UnityEngine): a part of one GameObject, with Unity 4's shortcuts to its siblings.
// The Engine* hooks are how the engine's own components take part in the player loop.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject gameObjectField;
		[NonSerialized] internal bool dying;

		public GameObject gameObject {
			get { return gameObjectField; }
		}

		public Transform transform {
			get { return gameObjectField.transform; }
		}

		public override string name {
			get { return gameObjectField.name; }
			set { gameObjectField.name = value; }
		}

		public string tag {
			get { return gameObjectField.tag; }
			set { gameObjectField.tag = value; }
		}

		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Catches up with whether the component is now active (scripts: Awake, OnEnable, OnDisable).
		internal virtual void UpdateState() { }

		// Each fixed step, after the scripts' FixedUpdate, while active (a Behaviour: and enabled).
		internal virtual void EngineFixedUpdate() { }

		// Each frame, after Update and the coroutines, before LateUpdate, while active (a Behaviour: and enabled).
		internal virtual void EngineUpdate() { }

		// When destroyed.
		internal virtual void EngineOnDestroy() { }

		// A Transform goes only with its GameObject.
		internal override void DestroyNow() {
			if (destroyed || this is Transform)
				return;
			dying = true;
			UpdateState();
			gameObjectField.components.Remove(this);
			Finish();
		}

		// Lists drop it while it still compares as itself, not as null.
		internal void Finish() {
			EngineOnDestroy();
			PlayerLoop.components.Remove(this);
			destroyed = true;
		}
	}
}
