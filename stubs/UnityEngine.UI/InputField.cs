// Stand-in for UnityEngine.UI's InputField: setting text invokes onValueChanged when it changes; no keyboard or caret.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class InputField : Selectable {
		public class OnChangeEvent : UnityEvent<string> {
		}

		public enum CharacterValidation {
			None = 0,
			Integer = 1,
			Decimal = 2,
			Alphanumeric = 3,
			Name = 4,
			EmailAddress = 5
		}

		private string value = "";

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		private Graphic placeholderGraphic;

		/// <summary>
		/// As on the editor's default input field, a "Placeholder" child with a Text.
		/// </summary>
		public Graphic placeholder {
			get {
				if (placeholderGraphic == null) {
					GameObject child = new GameObject("Placeholder");
					child.transform.SetParent(transform, false);
					placeholderGraphic = child.AddComponent<Text>();
				}
				return placeholderGraphic;
			}
			set { placeholderGraphic = value; }
		}
		public bool readOnly { get; set; }
		public bool shouldHideMobileInput { get; set; }
		public TouchScreenKeyboardType keyboardType { get; set; }
		public CharacterValidation characterValidation { get; set; }

		public string text {
			get { return value; }
			set {
				string next = value ?? "";
				if (this.value == next) return;
				this.value = next;
				onValueChanged.Invoke(next);
			}
		}
	}
}
