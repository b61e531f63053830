// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame; resumed by the Engine frame loop.
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float mSeconds;

		public WaitForSeconds(float seconds) {
			mSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mDone;
		internal int mFrame;			// the frame it last yielded in
		internal double mResumeAt;		// WaitForSeconds: game time to go on at
		internal bool mEndOfFrame;		// waiting for WaitForEndOfFrame
		internal Coroutine mWaitingOn;	// a nested coroutine
		Coroutine mParent;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			mOwner = owner;
			mRoutine = routine;
		}

		// runs the routine up to its next yield, then notes what it waits for
		internal void Resume() {
			if (mDone) return;
			mEndOfFrame = false;
			mResumeAt = 0;
			mWaitingOn = null;
			bool more;
			try {
				more = mRoutine.MoveNext();
			} catch (System.Exception e) {
				Engine.LogException(e);
				more = false;
			}
			if (mDone) return;
			if (!more) {
				Finish();
				return;
			}
			mFrame = Engine.sFrame;
			object y = mRoutine.Current;
			if (y is WaitForSeconds) {
				mResumeAt = Engine.sTime + ((WaitForSeconds)y).mSeconds;
			} else if (y is WaitForEndOfFrame) {
				mEndOfFrame = true;
				// yielded during the end-of-frame phase: the end of the next frame
				if (Engine.sInEndOfFrame) mFrame = Engine.sFrame + 1;
				else mFrame = Engine.sFrame;
			} else if (y is Coroutine) {
				WaitFor((Coroutine)y);
			} else if (y is IEnumerator) {
				WaitFor(mOwner.StartCoroutine((IEnumerator)y));
			}
		}

		void WaitFor(Coroutine child) {
			if (child == null || child.mDone) return;	// goes on next frame
			mWaitingOn = child;
			child.mParent = this;
		}

		void Finish() {
			mDone = true;
			Engine.sCoroutines.Remove(this);
			Coroutine parent = mParent;
			if (parent != null && parent.mWaitingOn == this && !parent.mDone) parent.Resume();
		}

		internal void Stop() {
			mDone = true;
			Engine.sCoroutines.Remove(this);
		}
	}
}
