// Stand-in for UnityEngine.EventSystems' PointerEventData: a touch or click; without a raycast camera the canvas is taken as screen-space overlay.
namespace UnityEngine.EventSystems {
	public class PointerEventData : BaseEventData {
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
		}

		public Vector2 position { get; set; }
		public GameObject pointerDrag { get; set; }
		public Camera pressEventCamera { get; internal set; }
		public Camera enterEventCamera { get; internal set; }
	}
}
