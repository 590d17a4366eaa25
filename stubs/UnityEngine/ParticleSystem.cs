// Stand-in for Unity's ParticleSystem (UnityEngine): counts live particles, emits by rate while playing (with loop off,
// for duration seconds from Play, then playing lasts till the particles run out), and sends the system's object
// OnParticleCollision when emitted particles meet the first collider straight ahead of it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class ParticleSystem : Component {
		public struct CollisionEvent {
			public Collider collider;
			public Vector3 intersection;
			public Vector3 normal;
			public Vector3 velocity;
		}

		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public int maxParticles = 1000;
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5f;

		[NonSerialized] bool playing;
		[NonSerialized] bool started;
		[NonSerialized] float emitDue;
		// Playback time since Play.
		[NonSerialized] float playTime;
		// Time left to each live particle.
		[NonSerialized] List<float> particles = new List<float>();
		// The collisions of the last emitted batch.
		[NonSerialized] List<CollisionEvent> collisions = new List<CollisionEvent>();

		public bool isPlaying {
			get { return playing; }
		}

		public int particleCount {
			get { return particles.Count; }
		}

		public int safeCollisionEventSize {
			get { return collisions.Count; }
		}

		public void Play() {
			started = true;
			playTime = 0f;
			if (playing)
				return;
			playing = true;
			EngineHost.Print("particles play: " + gameObject.name);
		}

		// Emission stops; live particles run out their lifetime.
		public void Stop() {
			started = true;
			playing = false;
		}

		public void Clear() {
			particles.Clear();
		}

		public void Emit(int count) {
			EngineHost.Print("particles emit: " + count + " on " + gameObject.name);
			Spawn(count);
		}

		// The events of the last batch that hit the given object; returns how many were written.
		public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents) {
			int n = 0;
			foreach (CollisionEvent e in collisions) {
				if (n < collisionEvents.Length && e.collider.gameObject == go)
					collisionEvents[n++] = e;
			}
			return n;
		}

		void Spawn(int count) {
			count = Math.Min(count, maxParticles - particles.Count);
			if (count <= 0)
				return;
			for (int i = 0; i < count; i++)
				particles.Add(startLifetime);
			// Particles fly straight ahead and reach as far as they travel in their lifetime.
			collisions.Clear();
			RaycastHit hit;
			if (!Physics.Raycast(new Ray(transform.position, transform.forward), out hit, startSpeed * startLifetime))
				return;
			CollisionEvent e = new CollisionEvent { collider = hit.collider, intersection = hit.point, normal = hit.normal, velocity = transform.forward * startSpeed };
			for (int i = 0; i < count; i++)
				collisions.Add(e);
			gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject);
		}

		internal override void EngineUpdate() {
			// Play on awake: the system starts, unasked, the first frame it is active.
			if (!started) {
				started = true;
				playing = playOnAwake;
			}
			float dt = Time.deltaTime;
			for (int i = particles.Count - 1; i >= 0; i--) {
				particles[i] -= dt;
				if (particles[i] <= 0f)
					particles.RemoveAt(i);
			}
			if (!playing)
				return;
			// Past its duration a system that does not loop emits no more, and stops once its particles are gone.
			if (!loop && playTime >= duration) {
				playing = particles.Count > 0;
				return;
			}
			playTime += dt;
			emitDue += emissionRate * dt;
			int n = (int)emitDue;
			emitDue -= n;
			Spawn(n);
		}
	}
}
