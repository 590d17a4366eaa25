// Stand-in for Unity's Collider (UnityEngine): the base of the shapes that rays and sphere casts hit.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		// A plain Collider has no shape; BoxCollider gives one.
		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Cast(ray.origin, ray.direction, 0f, maxDistance, out hitInfo);
		}

		// A sphere of the given radius swept from origin along the unit direction. Disabled colliders, colliders on inactive
		// objects and colliders the sweep starts inside are never hit.
		internal bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, out RaycastHit hit) {
			hit = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy || !Sweep(origin, direction, radius, ref hit) || hit.distance > maxDistance)
				return false;
			hit.collider = this;
			return true;
		}

		internal virtual bool Sweep(Vector3 origin, Vector3 direction, float radius, ref RaycastHit hit) {
			return false;
		}
	}
}
