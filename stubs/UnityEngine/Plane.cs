// Stand-in for Unity's Plane (UnityEngine): a normal and a distance from the origin (Dot(normal, p) + distance = 0 on it).
namespace UnityEngine {
	public struct Plane {
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		public Plane(Vector3 inNormal, float d) {
			m_Normal = inNormal.normalized;
			m_Distance = d;
		}

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }

		// enter is the distance along the ray: false with 0 when parallel, false with a negative one when behind.
		public bool Raycast(Ray ray, out float enter) {
			float alongNormal = Vector3.Dot(ray.direction, m_Normal);
			float originDistance = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(alongNormal, 0f)) {
				enter = 0f;
				return false;
			}
			enter = originDistance / alongNormal;
			return enter > 0f;
		}
	}
}
