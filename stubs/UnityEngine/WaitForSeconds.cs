// Stand-in for Unity's WaitForSeconds (UnityEngine): the coroutine goes on after Update once Time.time has passed
// the given seconds.
namespace UnityEngine {
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
