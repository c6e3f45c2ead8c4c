/*
 * Input box whose text is set by code rather than typed, and which marks selection with an
 * outline. Tapping it publishes the box itself on the select-inputfield topic. Every field answers
 * that topic with Deselect, after which the tapped box shows its outline again. Start-up colors
 * are saved so that Reset can undo SetSkin.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using UnityEngine.EventSystems;
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.Calculator {

    public class nonTypingInputField : MonoBehaviourV2,
        IPointerDownHandler {

        [InjectComponent("inputText")]
        Text inputText = null;

        public GameObject outline;
        public Image background;

        SkinModel original_skin;

        public string text {
            get {
                return inputText.text;
            }
        }

        protected override void  AfterAwake() {
            original_skin = new SkinModel();
            original_skin.button_text = inputText.color;
            original_skin.panel = background.color;
            inputText.alignment = TextAnchor.MiddleCenter;
            inputText.resizeTextForBestFit = true;
        }

        /// <summary>
        /// Appends to the current text, while SetText replaces it.
        /// </summary>
        public void AddText(string txt) {
            inputText.text += txt;
        }

        public void SetText(string txt) {
            inputText.text = txt;
        }

        public void SetSkin(SkinModel skin) {
            inputText.color = skin.button_text;
            background.color = skin.panel;
        }

        public void Reset() {
            inputText.text = string.Empty;
            Deselect();
            SetSkin(original_skin);
        }

        /// <summary>
        /// Select runs after the publish because this field also answers the topic with Deselect.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData) {
            bus.Publish("cmd://questiontype/calculator/select-inputfield", this);
            Select();
        }

        /// <summary>
        /// outline is optional; when none is assigned, selecting has no visible effect.
        /// </summary>
        public void Select() {
            if (outline != null) {
                outline.SetActive(true);
            }
        }

        [Subscribe("cmd://questiontype/calculator/select-inputfield")]
        public void Deselect() {
            if (outline != null) {
                outline.SetActive(false);
            }
        }
    }
}
