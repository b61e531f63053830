// Stand-in for the Unity engine's UnityEngine.UI Button (with its Selectable part): a click selects it and calls onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData) {
			if (!enabled || !gameObject.activeInHierarchy || !interactable) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
			onClick.Invoke();
		}
	}
}
