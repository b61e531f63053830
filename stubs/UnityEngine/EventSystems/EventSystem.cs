// Stand-in for the Unity engine's UnityEngine.EventSystems EventSystem and event data: keeps the selected object.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		GameObject mSelected;

		public GameObject currentSelectedGameObject { get { return mSelected; } }

		// the first live enabled one on an active object, else the first live one, else a new one
		public static EventSystem current {
			get {
				EventSystem any = null;
				foreach (GameObject go in Engine.LiveObjects()) {
					if (go == null) continue;
					EventSystem es = go.GetComponent<EventSystem>();
					if (es == null) continue;
					if (es.enabled && go.activeInHierarchy) return es;
					if (any == null) any = es;
				}
				if (any != null) return any;
				return new GameObject("EventSystem").AddComponent<EventSystem>();
			}
		}

		public void SetSelectedGameObject(GameObject selected) {
			mSelected = selected;
		}
	}

	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {
		}
	}

	public class PointerEventData : BaseEventData {
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
		}
	}
}
