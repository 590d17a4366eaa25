/*
 * Passes on the collisions of the ParticleSystem beside it: each time Unity reports particles
 * hitting an object, their events are copied into a reused buffer and OnParticleHit is raised once
 * per event.
 */
using UnityEngine;

/// <summary>
/// Raises OnParticleHit for each collision of the particles of the system beside it.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleDelegate : MonoBehaviour {
	public delegate void ParticleHitDelegate(ParticleDelegate dl, ref ParticleSystem.CollisionEvent collisionEvent);
	public event ParticleHitDelegate OnParticleHit;

	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];

	void OnParticleCollision(GameObject other) {
		// With no subscriber, the events are not fetched.
		if(OnParticleHit == null) return;
		// The buffer grows to the size Unity asks for, so no event is cut off; it never shrinks.
		if(collisionEvents.Length < particleSystem.safeCollisionEventSize)
			collisionEvents = new ParticleSystem.CollisionEvent[particleSystem.safeCollisionEventSize];
		int count = particleSystem.GetCollisionEvents(other, collisionEvents);
		// Each event is passed by reference into the shared buffer, so it holds only until the
		// next collision overwrites it.
		for(int i = 0; i < count; i++)
			OnParticleHit(this, ref collisionEvents[i]);
	}
}
