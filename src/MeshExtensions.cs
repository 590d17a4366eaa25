using UnityEngine;

public static class MeshExtensions {
	
	/// <summary>
	/// A new mesh with the vertices, normals, indices and bounds of this one, so it can be changed
	/// without touching the shared mesh.
	/// </summary>
	public static Mesh Clone(this Mesh mesh) {
		Mesh clone = new Mesh();
		clone.vertices = mesh.vertices;
		clone.normals = mesh.normals;
		clone.triangles = mesh.GetIndices(0);
		clone.bounds = mesh.bounds;
		return clone;
	}
}
