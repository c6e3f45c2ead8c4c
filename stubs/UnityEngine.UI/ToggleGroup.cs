// Stand-in for UnityEngine.UI's ToggleGroup: keeps at most one of its toggles on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ToggleGroup : UIBehaviour {
		private readonly List<Toggle> toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		internal void RegisterToggle(Toggle toggle) {
			if (!toggles.Contains(toggle)) toggles.Add(toggle);
		}

		internal void UnregisterToggle(Toggle toggle) {
			toggles.Remove(toggle);
		}

		internal bool AnyOtherOn(Toggle toggle) {
			foreach (Toggle other in toggles) {
				if (other != toggle && other.isOn) return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike Unity, which throws for a toggle outside the group, this stub does no check.
		/// </summary>
		internal void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle other in toggles.ToArray()) {
				if (other != toggle) other.isOn = false;
			}
		}
	}
}
