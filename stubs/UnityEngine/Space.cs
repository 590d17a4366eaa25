// Stand-in for Unity's Space (UnityEngine): the frame of Transform.Rotate.
namespace UnityEngine {
	public enum Space {
		World,
		Self
	}
}
