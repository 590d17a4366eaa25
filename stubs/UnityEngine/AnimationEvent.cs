// Stand-in for Unity's AnimationEvent (UnityEngine): a message sent by name to the animated object when its clip passes time.
namespace UnityEngine {
	public class AnimationEvent {
		public float time;
		public string functionName;
	}
}
