// Stand-in for Unity's AudioSource (UnityEngine): plays its clip, printing when it starts and stops; a clip that does not
// loop stops once its length, scaled by pitch, has passed.
using System;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		[NonSerialized] bool playing;
		[NonSerialized] AudioClip playingClip;
		[NonSerialized] float position;

		// Where in the clip playback is, in seconds.
		public float time {
			get { return position; }
			set { position = value; }
		}

		public bool isPlaying {
			get { return playing; }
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

		public void Stop() {
			if (playing)
				End();
		}

		void End() {
			playing = false;
			position = 0f;
			EngineHost.Print("audio stop: " + playingClip.name + " on " + gameObject.name);
		}

		internal override void EngineUpdate() {
			if (playing) {
				position += Time.deltaTime * Math.Abs(pitch);
				float length = playingClip.length;
				if (position >= length) {
					if (!loop)
						End();
					else if (length > 0f)
						position %= length;
				}
			}
		}

		internal override void EngineOnDestroy() {
			Stop();
		}
	}
}
