// Stand-in for UnityEngine.UI's Selectable: a UI control that can be made non-interactable; no transition is shown.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
		public bool interactable { get; set; } = true;

		public virtual bool IsInteractable() {
			return interactable;
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
		}

		public virtual void OnPointerUp(PointerEventData eventData) {
		}

		public virtual void OnPointerEnter(PointerEventData eventData) {
		}

		public virtual void OnPointerExit(PointerEventData eventData) {
		}
	}
}
