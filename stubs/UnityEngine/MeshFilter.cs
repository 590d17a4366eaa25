// Stand-in for Unity's MeshFilter (UnityEngine): holds the mesh its renderer draws.
using System;

namespace UnityEngine {
	public class MeshFilter : Component {
		Mesh shared;
		[NonSerialized] Mesh own;

		public Mesh sharedMesh {
			get { return shared; }
			set { shared = value; own = null; }
		}

		// As Unity: the first get gives this filter its own copy of the shared mesh.
		public Mesh mesh {
			get {
				if (own == null && shared != null)
					own = shared = (Mesh)Instantiate(shared);
				return own;
			}
			set { own = shared = value; }
		}
	}
}
