// Stand-in for UnityEngine.EventSystems' BaseEventData: an event sent through an EventSystem.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {
		}
	}
}
