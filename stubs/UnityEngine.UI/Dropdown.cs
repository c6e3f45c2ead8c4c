// Stand-in for UnityEngine.UI's Dropdown: a list of options and the chosen one, shown in captionText; no list pops up.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Dropdown : Selectable {
		[Serializable]
		public class OptionData {
			public OptionData() {
			}

			public OptionData(string text) {
				this.text = text;
			}

			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int> {
		}

		private int chosen;

		public Text captionText { get; set; }
		public Text itemText { get; set; }
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		public int value {
			get { return chosen; }
			set {
				int next = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
				if (next == chosen) return;
				chosen = next;
				RefreshShownValue();
				onValueChanged.Invoke(chosen);
			}
		}

		public void AddOptions(List<OptionData> options) {
			this.options.AddRange(options);
			RefreshShownValue();
		}

		public void ClearOptions() {
			options.Clear();
			chosen = 0;
			RefreshShownValue();
		}

		public void RefreshShownValue() {
			if (captionText == null) return;
			captionText.text = options.Count > 0 ? options[System.Math.Min(chosen, options.Count - 1)].text : "";
		}
	}
}
