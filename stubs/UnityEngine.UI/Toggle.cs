// Stand-in for UnityEngine.UI's Toggle: isOn changes invoke onValueChanged and switch off the others of its group; a click flips it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Toggle : Selectable, IPointerClickHandler {
		public class ToggleEvent : UnityEvent<bool> {
		}

		private bool on;
		private ToggleGroup toggleGroup;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group {
			get { return toggleGroup; }
			set {
				if (toggleGroup != null) toggleGroup.UnregisterToggle(this);
				toggleGroup = value;
				if (toggleGroup != null) {
					toggleGroup.RegisterToggle(this);
					if (on) toggleGroup.NotifyToggleOn(this);
				}
			}
		}

		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				if (!value && toggleGroup != null && !toggleGroup.allowSwitchOff && !toggleGroup.AnyOtherOn(this)) return;
				on = value;
				if (on && toggleGroup != null) toggleGroup.NotifyToggleOn(this);
				onValueChanged.Invoke(on);
			}
		}

		protected override void OnEnable() {
			if (toggleGroup != null) toggleGroup.RegisterToggle(this);
		}

		protected override void OnDisable() {
			if (toggleGroup != null) toggleGroup.UnregisterToggle(this);
		}

		/// <summary>
		/// Any pointer button flips the toggle here, while Unity's Toggle reacts only to the left
		/// button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) {
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
	}
}
