// Stand-in for Unity's ScriptableObject (UnityEngine): the base of data assets; CreateInstance makes one and calls its
// Awake and OnEnable.
using System;
using System.Reflection;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			instance.Send("Awake");
			instance.Send("OnEnable");
			return instance;
		}

		// Calls the message method of that name, whatever its access, found on the most derived type first.
		void Send(string message) {
			for (Type t = GetType(); t != typeof(ScriptableObject); t = t.BaseType) {
				MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					method.Invoke(this, null);
					return;
				}
			}
		}
	}
}
