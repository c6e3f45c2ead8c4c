// Stand-in for UnityEngine.EventSystems' EventSystem: current is the first one enabled, until it is disabled; input is fed to handlers by whoever drives the run.
namespace UnityEngine.EventSystems {
	public class EventSystem : UIBehaviour {
		public static EventSystem current { get; set; }

		public int pixelDragThreshold { get; set; } = 10;

		protected override void OnEnable() {
			if (current == null) current = this;
		}

		protected override void OnDisable() {
			if (current == this) current = null;
		}
	}
}
