// Stand-in for Unity's Behaviour: a Component that can be enabled or disabled (OnEnable/OnDisable on scripts).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || mDestroyed || !mGameObject.IsLive || !mGameObject.activeInHierarchy) return;
				if (value) mb.WakeUp();
				else if (mb.mAwoken) Engine.SendUnityMessage(mb, "OnDisable");
			}
		}
	}
}
