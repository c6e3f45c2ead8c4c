/*
 * Per-answer state for a choice question: the content to show, whether the answer is correct, and
 * the button data used when it is clicked.
 */
using Fenremex.App.Arcade;
using Fenremex.App.UI;
using UnityEngine;

namespace Fenremex.App.QuestionType_Choice
{
    public class ChoiceAnswerModel : ContentStateModel {
        public bool is_correct;

        /// <summary>
        /// Builds a new ButtonModel on every read, so clicks always carry this instance as source
        /// and QUESTION_CLICKED as command.
        /// </summary>
        public ButtonModel buttonModel {
            get {
                return new ButtonModel () {
                    text = model.text,
                    source = this,
                    command = ChoiceQuestionSignals.QUESTION_CLICKED,
                    audioFX_clipName = "sfx://button/forward"
                };
            }
        }

		/// <summary>
		/// Passes this answer's correctness to the base state so it can record a right or wrong
		/// answer.
		/// </summary>
		public void UserAnswered() {
			base.UserAnswered (is_correct);
		}

		public void UpdateCorrected(){
			base.UpdateCorrected (is_correct);
		}
    }
}
