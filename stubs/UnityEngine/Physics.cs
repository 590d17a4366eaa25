// Stand-in for Unity's Physics (UnityEngine): ray and sphere casts over the colliders of active objects, and gravity.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		// Unity's default query mask: every layer but Ignore Raycast (2).
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Every hit of the sweep, nearest first.
		static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			direction = direction.normalized;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
				RaycastHit hit;
				if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Cast(origin, direction, radius, maxDistance, out hit))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			List<RaycastHit> hits = Cast(ray.origin, 0f, ray.direction, maxDistance, DefaultRaycastLayers);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) {
			return Cast(origin, radius, direction, maxDistance, layerMask).ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			List<RaycastHit> hits = Cast(origin, radius, direction, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
	}
}
