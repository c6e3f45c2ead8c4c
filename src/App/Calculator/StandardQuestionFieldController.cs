/*
 * Shows a question as a single line of text. After an answer it either appends the answer to the
 * question or shows the correct answer in a separate text. Start-up colors are kept in a skin, so
 * each new question begins in those colors. A correct answer also publishes its skin on the
 * question-color topic for the background and other subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.Calculator {

    /// <summary>
    /// This class handles the question field context for standard questions
    /// in calculator mode. There is no model for this, and the
    /// ApplyModel function handles setting the question field
    /// view
    /// </summary>
    public class StandardQuestionFieldController : MonoBehaviourV2, iQuestionFieldController {

        [InjectComponent("text")]
        Text textInput = null;

        [InjectComponent("answerText")]
        Text answerText = null;

        public GameObject answerTextHolder;

        [Inject]
        SkinSetData skinData = null;

        /// <summary>
        /// button_text holds the question text's start-up color and panel holds the answer text's,
        /// matching how the answer methods use these skin fields.
        /// </summary>
        SkinModel originalSkin;

        protected override void AfterAwake() {
            originalSkin = new SkinModel();
            originalSkin.button_text = textInput.color;
            originalSkin.panel = answerText.color;
        }

        void ClearAll() {
            textInput.text = string.Empty;
            answerText.text = string.Empty;
        }

        public void ApplyModel(string question) {
            // set the skins back to defaults
            textInput.color = originalSkin.button_text;
            answerText.color = originalSkin.panel;

            ClearAll();
            // Ordinary spaces become non-breaking spaces so the text is not broken at them; "1
            // 1/2", for example, stays together.
            this.textInput.text = question.Replace(" ", "\u00A0");
            textInput.alignment = TextAnchor.MiddleCenter;
            textInput.resizeTextForBestFit = true;
            answerText.alignment = TextAnchor.MiddleLeft;
            answerText.resizeTextForBestFit = true;
            answerTextHolder.SetActive(false);
        }

        public void ShowCorrectAnswer(string correct_answer) {
            // Appended after the question with an ordinary space, so "2+3=" becomes "2+3= 5".
            textInput.text += " " + correct_answer;
            var skin = skinData.NameToSkin("ux_correct");
            bus.Publish("cmd://questiontype/calculator/set-question-color", skin);

            textInput.color = skin.button_text;
        }

        public void ShowIncorrectAnswer(string correct_answer) {
            var skin = skinData.NameToSkin("ux_correct");
            answerText.color = skin.panel;
            // The same space replacement as the question, so a mixed number in the answer is not
            // broken apart.
            answerText.text = correct_answer.Replace(" ", "\u00A0");
            answerTextHolder.SetActive(true);
        }

        public void Disable() {
            gameObject.SetActive(false);
        }

        public void Enable() {
            gameObject.SetActive(true);
        }

    }
}
