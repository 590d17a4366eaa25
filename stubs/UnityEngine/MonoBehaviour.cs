// Stand-in for Unity's MonoBehaviour (UnityEngine): a game script. Its messages (Awake, Start, Update...) are found by
// name on the most derived type first, whatever their access, and it runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool live;

		// Awake the first time the object is active; OnEnable / OnDisable as "active and enabled" changes; a script
		// on an object that went inactive loses its coroutines.
		internal override void UpdateState() {
			if (PlayerLoop.building != null) {
				if (!PlayerLoop.building.Contains(this))
					PlayerLoop.building.Add(this);
				return;
			}
			if (!awoken && !dying && gameObject.activeInHierarchy) {
				awoken = true;
				Call("Awake", null);
			}
			bool active = !dying && gameObject.activeInHierarchy;
			if (!active)
				StopAllCoroutines();
			if (live == (active && enabled))
				return;
			live = !live;
			if (live && !started && !PlayerLoop.starts.Contains(this))
				PlayerLoop.starts.Add(this);
			Call(live ? "OnEnable" : "OnDisable", null);
		}

		internal override void EngineOnDestroy() {
			StopAllCoroutines();
			if (awoken)
				Call("OnDestroy", null);
		}

		static MethodInfo Find(Type type, string name) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (messages.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
			return messages[key] = found;
		}

		// Calls this script's method of that name, with value when it takes an argument; false when there is none.
		internal bool Call(string name, object value) {
			object result;
			return Call(name, value, out result);
		}

		bool Call(string name, object value, out object result) {
			MethodInfo m = Find(GetType(), name);
			result = null;
			if (m == null)
				return false;
			try {
				result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
			} catch (Exception e) {
				PlayerLoop.Report(e, GetType().Name + "." + name);
			}
			return true;
		}

		// The first part runs at once; an inactive object starts none.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			object routine;
			Call(methodName, null, out routine);
			Coroutine c = StartCoroutine((IEnumerator)routine);
			if (c != null)
				c.methodName = methodName;
			return c;
		}

		// Only coroutines started by that name.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in PlayerLoop.coroutines.ToArray())
				if (c.owner == this && c.methodName == methodName)
					c.Stop();
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && routine.owner == this)
				routine.Stop();
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in PlayerLoop.coroutines.ToArray())
				if (c.owner == this)
					c.Stop();
		}
	}
}
