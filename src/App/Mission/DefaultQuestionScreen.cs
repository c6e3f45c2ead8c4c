/*
 * Shows a question as plain text with one correct and one incorrect button that report the answer
 * to the mission context. ApplyModel stores the context, formats the id, type and question text
 * into the text component, and enables the buttons. Each button publishes its command, and the
 * matching handler here passes true or false to AnswerAndNext.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core.Audio;
using Fenremex.Core.i18n;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Tween;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Virtua;

using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;

using Fenremex.App.Arcade;
using Fenremex.App.Character;
using Fenremex.App.UI;

using Fenremex.App.Question;
using Fenremex.App.World.Balloon;

using JsonObject = SimpleJson.JsonObject;

namespace Fenremex.App.Mission {
    public class DefaultQuestionScreen : MonoBehaviourV2, IMissionScreen {
        /// <summary>
        /// The same named child supplies both the ActionButton, which sends the command, and the
        /// GenericButton, whose interactable flag AnswerButtonsActive also sets. The incorrect pair
        /// follows the same scheme.
        /// </summary>
        [InjectComponent("correctAnswer")]
        private ActionButton correctAnswerButton;

        [InjectComponent("correctAnswer")]
        private GenericButton correctBtn;

        [InjectComponent("incorrectAnswer")]
        private ActionButton incorrectAnswerButton;

        [InjectComponent("incorrectAnswer")]
        private GenericButton incorrectBtn;

        [InjectComponent("questionText")]
        private QuestionText question;

        // model
        private string questionId;
        private string questionText;
        private string questionType;

        private MissionContext context;

        /// <summary>
        /// The commands set here are the ones OnCorrectAnswer and OnIncorrectAnswer subscribe to,
        /// so both sides must change together.
        /// </summary>
        protected override void AfterAwake() {
            // configure buttons
            correctAnswerButton.ApplyModel(new ButtonModel {
                command = "cmd://question/correct",
                text = "correct"
            });
            incorrectAnswerButton.ApplyModel(new ButtonModel {
                command = "cmd://question/incorrect",
                text = "incorrect"
            });
        } 

        [Subscribe("cmd://question/correct")]
        public void OnCorrectAnswer() {
            context.AnswerAndNext(true);
        }

        [Subscribe("cmd://question/incorrect")]
        public void OnIncorrectAnswer() {
            context.AnswerAndNext(false);
        }

        /*
         * IMissionScreen
         */

        public void ApplyModel(object model, MissionContext context) {

            // Stored first because both answer handlers use it; a press before ApplyModel finds it
            // null.
            this.context = context;

            // The model must be a JsonObject whose id, question and question_type entries are
            // strings.
            var jsonNode = (JsonObject)model;
 
            questionId = (string)jsonNode["id"];
            questionText = (string)jsonNode["question"];
            questionType = (string)jsonNode["question_type"];

            // For id 12, type text and question "Two plus two?", the label reads "Id 12:", then
            // "Type: text", a blank line, and the question.
            question.ApplyModel(new ContentModel {
                text = String.Format("Id {0}:\nType: {1}\n\n{2}", questionId, questionType, questionText)
            });

            AnswerButtonsActive(true);
        }
        
        private void AnswerButtonsActive(bool active) {
            correctAnswerButton.enabled = active;
            incorrectAnswerButton.enabled = active;

            correctBtn.interactable = active;
            incorrectBtn.interactable = active;
        }
    }    
}
