// Stand-in for Unity's Coroutine (UnityEngine): a script's IEnumerator run a part at a time by the player loop. A
// coroutine that yields another waits for it to finish.
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		IEnumerator routine;
		object waitFor;
		int due;
		float dueTime;
		bool done;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the next part and notes what it waits for: the end of a frame (counted by the player loop), another
		// coroutine, or (anything else) the coroutine step of a later frame, after some seconds for WaitForSeconds.
		internal void Step() {
			if (done)
				return;
			bool more = false;
			try {
				more = routine.MoveNext();
			} catch (System.Exception e) {
				PlayerLoop.Report(e, "coroutine of " + owner.GetType().Name);
			}
			if (done)
				return;
			if (!more) {
				Stop();
				if (waiter != null)
					waiter.Step();
				return;
			}
			waitFor = routine.Current;
			Coroutine inner = waitFor as Coroutine;
			if (inner != null && inner.done)
				waitFor = null;
			else if (inner != null)
				inner.waiter = this;
			due = waitFor is WaitForEndOfFrame ? PlayerLoop.endsOfFrame + 1 : Time.frameCount + 1;
			dueTime = waitFor is WaitForSeconds ? Time.time + ((WaitForSeconds)waitFor).seconds : 0f;
		}

		internal bool DueAfterUpdate() {
			return !(waitFor is WaitForEndOfFrame) && !(waitFor is Coroutine) && Time.frameCount >= due && Time.time >= dueTime;
		}

		internal bool DueAtEndOfFrame() {
			return waitFor is WaitForEndOfFrame && PlayerLoop.endsOfFrame >= due;
		}

		internal void Stop() {
			done = true;
			PlayerLoop.coroutines.Remove(this);
		}
	}
}
