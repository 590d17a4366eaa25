// Stand-in for Unity's Mesh (UnityEngine): vertex, normal and index arrays with their bounds.
namespace UnityEngine {
	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		int[] tris = new int[0];

		public Bounds bounds;

		// The arrays are handed out and taken in as copies, as Unity does.
		public Vector3[] vertices {
			get { return (Vector3[])verts.Clone(); }
			set { verts = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals {
			get { return (Vector3[])norms.Clone(); }
			set { norms = (Vector3[])value.Clone(); }
		}

		// Assigning triangles recalculates the bounds, as in Unity.
		public int[] triangles {
			get { return (int[])tris.Clone(); }
			set {
				tris = (int[])value.Clone();
				RecalculateBounds();
			}
		}

		// One submesh here: submesh 0 holds all triangles.
		public int[] GetIndices(int submesh) {
			return triangles;
		}

		public void RecalculateBounds() {
			if (verts.Length == 0) {
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts)
				b.Encapsulate(v);
			bounds = b;
		}

		// Only a hint to the GPU that the mesh changes often; nothing to do here.
		public void MarkDynamic() {
		}

		public void Clear() {
			verts = new Vector3[0];
			norms = new Vector3[0];
			tris = new int[0];
		}
	}
}
