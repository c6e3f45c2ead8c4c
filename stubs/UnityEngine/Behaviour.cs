// Stand-in for UnityEngine's Behaviour: a component that can be enabled or disabled.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				EnabledChanged();
			}
		}

		public bool isActiveAndEnabled {
			get { return isEnabled && owner != null && owner.activeInHierarchy; }
		}

		internal virtual void EnabledChanged() {
		}
	}
}
