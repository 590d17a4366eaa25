// Stand-in for Unity's SpringJoint (UnityEngine): a damped spring pulling the anchors together once they are farther apart
// than maxDistance.
namespace UnityEngine {
	public class SpringJoint : Joint {
		public float spring = 10f;
		public float damper = 0.2f;
		public float maxDistance;

		internal override void EngineFixedUpdate() {
			Rigidbody body = GetComponent<Rigidbody>();
			if (body == null)
				return;
			Vector3 d = WorldConnectedAnchor - WorldAnchor;
			float distance = d.magnitude;
			if (distance <= maxDistance)
				return;
			Vector3 dir = d / distance;
			Vector3 otherVelocity = connectedBody != null ? connectedBody.velocity : Vector3.zero;
			float force = spring * (distance - maxDistance) - damper * Vector3.Dot(body.velocity - otherVelocity, dir);
			float dt = Time.fixedDeltaTime;
			if (!body.isKinematic)
				body.velocity += dir * (force / body.mass * dt);
			if (connectedBody != null && !connectedBody.isKinematic)
				connectedBody.velocity -= dir * (force / connectedBody.mass * dt);
		}
	}
}
