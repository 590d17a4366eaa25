/*
 * Serializable holder for one Vector2 path, so paths can be stored in arrays.
 */
using UnityEngine;

[System.Serializable]
public class HullPath {
	
	public Vector2[] path;
	public HullPath(Vector2[] _path) {
		path = _path;
	}

}
