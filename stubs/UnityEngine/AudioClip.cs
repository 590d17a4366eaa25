// Stand-in for Unity's AudioClip (UnityEngine): a named sound of some length; no sample data is kept.
namespace UnityEngine {
	public class AudioClip : Object {
		int samples;
		int frequency;

		public float length {
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.frequency = frequency;
			return clip;
		}
	}
}
