// Stand-in for Unity's Camera (UnityEngine): a perspective view down the +z of its transform, over the whole Screen.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main {
			get {
				Camera first = null;
				foreach (Camera cam in FindObjectsOfType<Camera>()) {
					if (!cam.enabled)
						continue;
					if (cam.tag == "MainCamera")
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		// Half the view's height at the given distance in front of the camera.
		float HalfHeight(float depth) {
			return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		Vector3 Right {
			get { return Vector3.Cross(transform.up, transform.forward); }
		}

		// Viewport x and y (0 to 1 over the screen) and a distance in front of the camera to a world point.
		Vector3 ViewportToWorld(float vx, float vy, float depth) {
			float h = HalfHeight(depth);
			return transform.position + transform.forward * depth + Right * ((vx * 2f - 1f) * h * aspect) + transform.up * ((vy * 2f - 1f) * h);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorld(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		// The ray starts on the near plane, as in Unity.
		public Ray ScreenPointToRay(Vector3 position) {
			float vx = position.x / Screen.width, vy = position.y / Screen.height;
			Vector3 near = ViewportToWorld(vx, vy, nearClipPlane);
			Vector3 direction = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, direction.normalized);
		}

		// x and y from 0 to 1 over the screen, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			float depth = Vector3.Dot(d, transform.forward);
			float h = HalfHeight(depth);
			return new Vector3(Vector3.Dot(d, Right) / (h * aspect) * 0.5f + 0.5f, Vector3.Dot(d, transform.up) / h * 0.5f + 0.5f, depth);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
