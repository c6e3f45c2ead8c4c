/*
 * Drives an open-text question. ApplyModel resets the input and the hidden preferred-answer field,
 * sets the translated placeholder, scrolls to the input after a timeline delay, and picks a number
 * pad when the preferred answer is only digits. OnUserAnswered grades one non-empty answer through
 * OpenQuestionModel, colors the input as correct or wrong, and reveals the preferred answer unless
 * the user typed it. It then reports the result to the mission context. A live-battle time-up
 * signal hides the Android keyboard.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using System;

namespace Fenremex.App.QuestionType_Open
{
    public class OpenAnswerPanel : MonoBehaviourV2, IMissionScreen
    {
        [Inject]
        private ITimelineManager timeline;
        [Inject]
        private Babel babel;

        [Inject("mainCanvas")]
        private Canvas mainCanvas;

        public ScrollRect scrollRect;

        public RectTransform contentPanel;

        public InputField preferredAnswer;

        public Image preferredAnswerImg;


        public GameObject preferredAnswerGO;

        public InputField answerInput;
        public Image answerInputImg;

        public Text answerPlaceholder;

        public SkinModel ux_correct;
        public SkinModel ux_incorrect;

        MissionContext context;
        OpenQuestionModel model;

        public SmoothScrollerManager smoothScroller;

        [Inject]
        AndroidKeyboardController androidKeyboardController;

        /// <summary>
        /// The smooth scroller is bound to this panel's scroll view and canvas, and after 30
        /// timeline units it scrolls to the answer placeholder.
        /// </summary>
        void ApplyModel(OpenQuestionModel model)
        {
            smoothScroller.InitVars(scrollRect, contentPanel, mainCanvas);
            smoothScroller.speedScroll = 2.5f;
            this.model = model;
            this.timeline.Add(
            () =>
            {
                smoothScroller.SetNewTargetRectTransform(answerPlaceholder.GetComponent<RectTransform>());
   
            }, 30);

        }

        /// <summary>
        /// Resets every field changed by a previous answer before the new model is applied.
        /// </summary>
        public void ApplyModel(object model, MissionContext context)
        {
            this.answerInput.shouldHideMobileInput = false;
            this.context = context;

            this.preferredAnswer.readOnly = true;
            this.preferredAnswerGO.SetActive(false);
            this.answerInput.readOnly = false;
            this.answerInputImg.color = Color.white;
            this.answerInput.text = string.Empty;
            this.answerPlaceholder.text = this.babel.GetText("Type your answer here");
            // The model must already be an OpenQuestionModel, otherwise the cast throws
            // InvalidCastException.
            OpenQuestionModel openQuestionModel =(OpenQuestionModel)model;
            this.ApplyModel(openQuestionModel);
            this.SetKeyboardType(openQuestionModel.answers);
        }

        [Subscribe("cmd://live-battle/header/answer/time/up")]
        public void OnHideInput()
        {
            this.androidKeyboardController.SetKeyboardShow(false);
            // Also sets the input's shouldHideMobileInput flag, which this screen's ApplyModel
            // clears again.
            this.answerInput.shouldHideMobileInput = true;
        }

        private void SetKeyboardType(OpenAnswerModel[] answers)
        {
            // Uses only the first answer marked preferred; with none, the keyboard stays on
            // Default.
            OpenAnswerModel openAnswerModel = (from a in answers.ToList<OpenAnswerModel>()
                                               where a.is_preferred
                                               select a).FirstOrDefault<OpenAnswerModel>();
            this.answerInput.keyboardType = TouchScreenKeyboardType.Default;
            // For example, a preferred answer of "42" gives NumberPad, while "3.5" or "3,5" keeps
            // Default. An empty string also matches the digits-only pattern.
            if (openAnswerModel != null && this.IsNumericWithoutDotsOrCommas(openAnswerModel.answer))
            {
                this.answerInput.keyboardType = TouchScreenKeyboardType.NumberPad;
            }
        }

        private bool IsNumeric(string str)
        {
            // Matches digits with at most one fractional part after a dot or comma, such as "12",
            // "3.5" or "3,5".
            Regex regex = new Regex("^\\d+(?:[\\.\\,]\\d+)?$");
            return regex.IsMatch(str);
        }

        private bool IsNumericWithoutDotsOrCommas(string str)
        {
            // The * quantifier lets the empty string match as well.
            Regex regex = new Regex("^[0-9]*$");
            return regex.IsMatch(str);
        }

        public void OnUserAnswered(string answer)
        {
            // Empty input and any answer after the first are ignored, so each question is graded
            // once.
            if (string.IsNullOrEmpty(answer))
            {
                return;
            }
            if (model.isAnswered)
            {
                return;
            }

            logger.Debug("OnUserAnswered: {0}", answer);

            this.answerInput.readOnly = true;
            bool result = this.model.UserAnswered(answer);
            // The input turns to the incorrect skin's panel color on a wrong answer; the
            // preferred-answer box always uses the correct skin.
            SkinModel skinModel = (!result) ? this.ux_incorrect : this.ux_correct;
            this.answerInputImg.color = skinModel.panel;
            this.preferredAnswerImg.color = this.ux_correct.panel;
            // The preferred answer is revealed only when the user did not give it, even if their
            // answer was another accepted one.
            if (!this.model.isPreferredAnswered)
            {
                this.ShowCorrectAnswer();
            }
            this.context.AnswerAndNext(result);
        }

        private void ShowCorrectAnswer()
        {
            this.logger.Debug("ShowCorrectAnswer", new object[0]);
            this.preferredAnswer.text = this.model.preferred;
            this.preferredAnswerGO.SetActive(true);
        }

        
    }
}
