/*
 * Gives each component type one static Instance: the one most recently enabled, cleared when any
 * of them is disabled.
 */
using UnityEngine;
public class SingleBehaviour<T> : MonoBehaviour
	where T : MonoBehaviour
{
	private static T _instance;
	
	public static T Instance {
		get {
            return _instance;
		}
	}
	
	protected void OnEnable() {
        _instance = this as T;
	}
	
	protected void OnDisable() {
        _instance = null;
	}
}
