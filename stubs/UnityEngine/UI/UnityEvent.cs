// Stand-in for the Unity engine's UnityEngine.Events UnityEvent and UnityAction: a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			mListeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction a in mListeners.ToArray()) a();
		}
	}
}
