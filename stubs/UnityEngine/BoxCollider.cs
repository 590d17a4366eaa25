// Stand-in for Unity's BoxCollider (UnityEngine): a box of the given size around center, in its transform's space.
using System;

namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The box centre in world space and its three half-axes, turned and scaled by the transform.
		void WorldBox(out Vector3 c, Vector3[] axes) {
			c = transform.TransformPoint(center);
			for (int i = 0; i < 3; i++) {
				Vector3 e = Vector3.zero;
				e[i] = size[i] * 0.5f;
				axes[i] = transform.TransformPoint(center + e) - c;
			}
		}

		public override Bounds bounds {
			get {
				Vector3 c;
				Vector3[] axes = new Vector3[3];
				WorldBox(out c, axes);
				Vector3 ext = Vector3.zero;
				for (int j = 0; j < 3; j++)
					ext[j] = Mathf.Abs(axes[0][j]) + Mathf.Abs(axes[1][j]) + Mathf.Abs(axes[2][j]);
				return new Bounds(c, ext * 2f);
			}
		}

		// Slab test against the box grown by the radius along each of its axes.
		internal override bool Sweep(Vector3 origin, Vector3 direction, float radius, ref RaycastHit hit) {
			Vector3 c;
			Vector3[] axes = new Vector3[3];
			WorldBox(out c, axes);
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			Vector3 normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				Vector3 e = Vector3.zero;
				e[i] = 1f;
				Vector3 u = transform.TransformDirection(e);
				float half = axes[i].magnitude + radius;
				float p = Vector3.Dot(u, c - origin);
				float f = Vector3.Dot(u, direction);
				if (Math.Abs(f) < 1e-6f) {
					if (Math.Abs(p) > half)
						return false;
					continue;
				}
				float t1 = (p - half) / f, t2 = (p + half) / f;
				if (t1 > t2) {
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > enter) {
					enter = t1;
					normal = f > 0f ? -u : u;
				}
				exit = Math.Min(exit, t2);
			}
			if (enter > exit || enter < 0f)
				return false;
			hit.distance = enter;
			hit.normal = normal;
			hit.point = origin + direction * enter - normal * radius;
			return true;
		}
	}
}
