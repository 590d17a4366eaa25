// Stand-in for Unity's WaitForEndOfFrame (UnityEngine): the coroutine goes on at the end of the frame, after LateUpdate.
namespace UnityEngine {
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
