// Stand-in for Unity's Rigidbody (UnityEngine): moves its transform by its velocities each fixed step, with gravity and drag.
namespace UnityEngine {
	/// <summary>
	/// Each fixed step applies gravity and drag, then moves and spins the transform; unlike Unity,
	/// nothing collides.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		internal override void EngineFixedUpdate() {
			if (isKinematic)
				return;
			float dt = Time.fixedDeltaTime;
			if (useGravity)
				velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			transform.position += velocity * dt;
			float speed = angularVelocity.magnitude;
			if (speed > 0f)
				transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
		}
	}
}
