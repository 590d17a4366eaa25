// Stand-in for Unity's Object (UnityEngine): the base of everything the engine owns. Instantiate clones, Destroy waits
// for the end of the frame, and a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		[NonSerialized] string objectName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object exists) {
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y) {
			return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		/// <summary>
		/// For any non-null argument that is not an Object, the cast gives null, so a destroyed
		/// object equals it here; Unity returns false whenever the argument is not an Object.
		/// </summary>
		public override bool Equals(object other) {
			return this == other as Object;
		}

		public override int GetHashCode() {
			// This stub has no instance id and hashes the reference; Unity hashes the instance id.
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static Object Instantiate(Object original) {
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			return go == null ? Instantiate(original, Vector3.zero, Quaternion.identity) : Instantiate(original, go.transform.position, go.transform.rotation);
		}

		// A GameObject or Component clones the whole GameObject hierarchy below it (references into it point at the
		// clone); any other Object is copied field by field.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) {
				Object copy = (Object)Create(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(go, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			root.name = go.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			root.UpdateActivation();
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(source.name);
			clone.activeSelfField = source.activeSelf;
			clone.layer = source.layer;
			clone.tag = source.tag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = clone.Attach((Component)Create(c.GetType()));
			for (int i = 0; i < source.transform.childCount; i++)
				CloneTree(source.transform.GetChild(i).gameObject, map).transform.Link(clone.transform);
			return clone;
		}

		static object Create(Type type) {
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
		}

		// Fields declared in UnityEngine types are all copied; a script's only when public. Never
		// [NonSerialized] ones, nor a script's delegates.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Unity also copies a script's private fields marked SerializeField; this stub
					// skips every non-public script field.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !engine && (!f.IsPublic || typeof(Delegate).IsAssignableFrom(f.FieldType)))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			Object clone;
			if (value is Object && map.TryGetValue((Object)value, out clone))
				return clone;
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			Type type = value == null ? null : value.GetType();
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type != null && type.IsClass && !(value is Object) && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false)) {
				object copy = Create(type);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without Serializable, is shared
			// with the clone here; Unity does not serialize such a field, so its clone keeps what
			// its own construction set.
			return value;
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (!IsNull(obj))
				PlayerLoop.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// A GameObject and Component override this; any other Object just turns null.
		internal virtual void DestroyNow() {
			destroyed = true;
		}

		// Components on GameObjects active in the hierarchy (or such GameObjects), oldest first.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}
	}
}
