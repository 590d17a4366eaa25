// Stand-in for Unity's AudioSource (UnityEngine): plays its clip and one-shots, printing when each starts and stops; a sound
// that does not loop stops once its clip's length, scaled by pitch, has passed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		[NonSerialized] bool playing;
		[NonSerialized] AudioClip playingClip;
		[NonSerialized] float position;
		[NonSerialized] List<AudioClip> shots = new List<AudioClip>();
		[NonSerialized] List<float> shotsLeft = new List<float>();

		// Where in the clip playback is, in seconds.
		public float time {
			get { return position; }
			set { position = value; }
		}

		// One-shots count, as in Unity.
		public bool isPlaying {
			get { return playing || shots.Count > 0; }
		}

		// Starts the clip from its beginning, ending it first if it was playing.
		public void Play() {
			if (playing)
				End();
			if (clip == null)
				return;
			playing = true;
			playingClip = clip;
			position = 0f;
			EngineHost.Print("audio play: " + clip.name + " on " + gameObject.name);
		}

		// Stops the clip and the one-shots.
		public void Stop() {
			if (playing)
				End();
			foreach (AudioClip shot in shots)
				EngineHost.Print("audio stop: " + shot.name + " on " + gameObject.name);
			shots.Clear();
			shotsLeft.Clear();
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			EngineHost.Print("audio play: " + clip.name + " on " + gameObject.name);
			shots.Add(clip);
			shotsLeft.Add(clip.length / Math.Abs(pitch));
		}

		void End() {
			playing = false;
			position = 0f;
			EngineHost.Print("audio stop: " + playingClip.name + " on " + gameObject.name);
		}

		internal override void EngineUpdate() {
			float dt = Time.deltaTime;
			if (playing) {
				position += dt * Math.Abs(pitch);
				float length = playingClip.length;
				if (position >= length) {
					if (!loop)
						End();
					else if (length > 0f)
						position %= length;
				}
			}
			for (int i = shots.Count - 1; i >= 0; i--) {
				shotsLeft[i] -= dt;
				if (shotsLeft[i] <= 0f) {
					EngineHost.Print("audio stop: " + shots[i].name + " on " + gameObject.name);
					shots.RemoveAt(i);
					shotsLeft.RemoveAt(i);
				}
			}
		}

		internal override void EngineOnDestroy() {
			Stop();
		}
	}
}
