// Stand-in for Unity's AnimationState (UnityEngine): the playback of one clip in an Animation.
namespace UnityEngine {
	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		internal bool playing;

		public float length {
			get { return clip.length; }
		}
	}
}
