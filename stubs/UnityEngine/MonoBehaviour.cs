// Stand-in for Unity's MonoBehaviour: a script; its messages (Awake, Start, Update, ...) are called by the Engine frame loop; coroutines and Invoke.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool mAwoken;
		internal bool mStarted;

		// Awake the first time, then OnEnable if enabled (the object is live and active)
		internal void WakeUp() {
			if (!mAwoken) {
				mAwoken = true;
				Engine.SendUnityMessage(this, "Awake");
			}
			if (mEnabled && !mDestroyed && mGameObject.activeInHierarchy) Engine.SendUnityMessage(this, "OnEnable");
		}

		// drops its coroutines and pending invokes (it is destroyed)
		internal void Forget() {
			StopAllCoroutines();
			Engine.sInvokes.RemoveAll(i => i.owner == (object)this);
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		#region coroutines

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (mDestroyed || !mGameObject.IsLive || !mGameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.sCoroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.sCoroutines.ToArray()) {
				if (c.mOwner == (object)this) c.Stop();
			}
		}

		#endregion

		#region Invoke

		public void Invoke(string methodName, float time) {
			Engine.sInvokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.sTime + time, rate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.sInvokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.sTime + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.sInvokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		}

		#endregion
	}
}
