// Stand-in for Unity's Renderer (UnityEngine): holds the material it draws with, and its world bounds.
using System;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		[NonSerialized] Material own;

		public Material sharedMaterial {
			get { return shared; }
			set { shared = value; own = null; }
		}

		// As Unity: the first get gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (own == null && shared != null)
					own = shared = new Material(shared);
				return own;
			}
			set { own = shared = value; }
		}

		// The mesh bounds carried to world space, or a unit box at the transform when there is no mesh.
		public Bounds bounds {
			get {
				MeshFilter mf = GetComponent<MeshFilter>();
				if (mf == null || mf.sharedMesh == null)
					return new Bounds(transform.position, Vector3.one);
				Bounds local = mf.sharedMesh.bounds;
				Vector3 lo = local.min, hi = local.max;
				Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
				return world;
			}
		}
	}
}
