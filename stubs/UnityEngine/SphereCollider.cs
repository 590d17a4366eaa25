// Stand-in for Unity's SphereCollider (UnityEngine): a sphere of the given radius around center, in its transform's space.
using System;

namespace UnityEngine {
	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		// The radius is scaled by the largest of the transform's scales, as in Unity.
		float WorldRadius(Vector3 c) {
			float scale = 0f;
			for (int i = 0; i < 3; i++) {
				Vector3 e = Vector3.zero;
				e[i] = 1f;
				scale = Math.Max(scale, (transform.TransformPoint(center + e) - c).magnitude);
			}
			return radius * scale;
		}

		public override Bounds bounds {
			get {
				Vector3 c = transform.TransformPoint(center);
				return new Bounds(c, Vector3.one * (WorldRadius(c) * 2f));
			}
		}

		internal override bool Sweep(Vector3 origin, Vector3 direction, float castRadius, ref RaycastHit hit) {
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius(c);
			Vector3 m = origin - c;
			float b = Vector3.Dot(m, direction);
			float disc = b * b - (m.sqrMagnitude - (r + castRadius) * (r + castRadius));
			if (disc < 0f)
				return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f)
				return false;
			Vector3 normal = (origin + direction * t - c).normalized;
			hit.distance = t;
			hit.normal = normal;
			hit.point = c + normal * r;
			return true;
		}
	}
}
