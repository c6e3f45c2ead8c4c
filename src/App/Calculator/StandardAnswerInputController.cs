/*
 * Answer input with a single field: it clears, resets and recolors that field and returns its text
 * as the answer. Because that field is always the current one, selecting the first field takes no
 * action.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.Logging;

namespace Fenremex.App.Calculator {
    public class StandardAnswerInputController : MonoBehaviourV2, iAnswerInputController {
        [InjectComponent("inputField")]
        nonTypingInputField _selectedInputfield = null;

        public nonTypingInputField inputField {
            get {
                return _selectedInputfield;
            }
            set {
                _selectedInputfield = value;
            }
        }

        [Inject]
        SkinSetData skinData = null;

        // initialize
        public void ClearAll() {
            inputField.SetText(string.Empty);
        }

        public void SelectFirst() {
            // this one doesn't get selected as it is the only one
        }

        public string GetAnswer() {
            return inputField.text;
        }

        /// <summary>
        /// The incorrect skin colors the field's text and background until the next Reset.
        /// </summary>
        public void ShowIncorrectAnswer() {
            SkinModel incorrect_skin = skinData.NameToSkin("ux_incorrect");
            inputField.SetSkin(incorrect_skin);
        }

        public void Disable() {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Reset empties the field, hides its outline and restores its start-up colors before the
        /// view is shown.
        /// </summary>
        public void Enable(string answer) {
            inputField.Reset();
            gameObject.SetActive(true);
        }

        protected override void AfterAwake() {
            ClearAll();
            inputField = _selectedInputfield;
        }
    }
}
