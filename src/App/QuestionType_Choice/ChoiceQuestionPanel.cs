/*
 * Shows a choice question as a scrolling list of answer buttons and handles the answer flow.
 * ApplyModel creates one ChoiceAnswer per answer model, queues staggered appear animations and a
 * scroll to the last button, then asks the layout tweaker to align the delegates. Clicks come back
 * through the QUESTION_CLICKED subscription and toggle the selection in ChoiceQuestionModel. Once
 * the selection count is reached, the model is corrected, the answer states are revealed in a
 * staggered order, and the result goes to the mission context.
 */
using System.Collections.Generic;
using Fenremex.App.Arcade;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Fenremex.App.Context;

namespace Fenremex.App.QuestionType_Choice {
    public class ChoiceQuestionPanel : MonoBehaviourV2, IMissionScreen {
        /// <summary>
        /// Gap in frames between queued button animations.
        /// </summary>
        const int STAGGER_DELAY_BY_FRAMES = 2;
        [InjectComponent("answersBuilder")] private ListBuilder answersBuilder;

        [Inject("mainCanvas")]
        private Canvas mainCanvas;

        public ScrollRect scrollRect;
        public RectTransform contentPanel;

        [Inject] private ITimelineManager timeline;

        List<ChoiceAnswer> buttons = new List<ChoiceAnswer>();

        ILayoutTweaker tweaker;
        MissionContext context;
        ChoiceQuestionModel model;
        public SmoothScrollerManager smoothScroller;

        protected override void AfterAwake() {
            tweaker = GetComponent<ILayoutTweaker>();
        }

        /// <summary>
        /// The scroll target is read inside the timeline callback, when buttons already holds every
        /// answer. scrollRect and contentPanel must be set before this call.
        /// </summary>
        void ApplyModel(ChoiceQuestionModel model) {
            smoothScroller.InitVars(scrollRect, contentPanel, mainCanvas);
            smoothScroller.speedScroll = 2.5f;

            this.model = model;

            // Clearing both lists keeps a reapplied model from mixing old and new buttons.
            buttons.Clear();
            answersBuilder.RemoveAll ();

            timeline.Append (() => {
                smoothScroller.SetNewTargetRectTransform(buttons.Last().GetComponent<RectTransform>());
            }, 30);

            for (int i = 0; i < model.answers.Length; i++) {
                var answerButton = answersBuilder.Resolve<ChoiceAnswer>(i);
                answerButton.ApplyModel (model.answers [i]);

                buttons.Add (answerButton);

                // Each button gets its own callback, queued STAGGER_DELAY_BY_FRAMES apart, so the
                // buttons appear one after another.
                timeline.Append(() => {
                    Appear (answerButton);
                }, STAGGER_DELAY_BY_FRAMES);
            }

            tweaker.TweakLayout (buttons.Select (x => x.answerDelegate).ToList ());
        }

        void Appear(ChoiceAnswer answerButton) {
            bus.Publish ("cmd://audio-sfx/play", "sfx://question-panel/answer/on-appear");
            answerButton.Appear ();
        }

        [Subscribe(ChoiceQuestionSignals.QUESTION_CLICKED)]
        public void OnAnswerClicked(ChoiceAnswerModel answer) {
			if (answer.isAnswered) {
				model.UserDeselected (answer);
			} else {
				model.UserAnswered (answer);
			}

			// The model must be corrected before OnQuestionChecked, because the missed list is
			// built from isCorrected.
			if(model.DoesAllAnswered) {
				model.UpdateCorrected ();
				OnQuestionChecked ();
				context.AnswerAndNext (model.isAnsweredCorrect);
			}
        }

        /// <summary>
        /// Reveals results as correct answers first, then wrong ones, then missed ones, each 2
        /// frames after the last. Example: 2 correct, 1 wrong and 1 missed get delays 0, 2, 4 and
        /// 6.
        /// </summary>
        void OnQuestionChecked() {
            var currDelay = 0;

            var correctAnswers = buttons.Where(x=> x.stateModel.isCorrectlyAnswered).ToList();
            var wrongAnswers = buttons.Where(x=> x.stateModel.isIncorrectlyAnswered).ToList();
            var missedAnswers = buttons.Where(x=> x.stateModel.isCorrected).ToList();

            foreach (var answer in correctAnswers) {
              timeline.Add(answer.UpdateState, STAGGER_DELAY_BY_FRAMES * currDelay++);
            }

            foreach (var answer in wrongAnswers) {
              timeline.Add(answer.UpdateState, STAGGER_DELAY_BY_FRAMES * currDelay++);
            }

            foreach (var answer in missedAnswers) {
              timeline.Add(answer.UpdateState, STAGGER_DELAY_BY_FRAMES * currDelay++);
            }
        }

        /// <summary>
        /// Entry point from the mission flow. The context must be set here before any click
        /// completes the question. A model that is not a ChoiceQuestionModel makes the cast throw.
        /// </summary>
        public void ApplyModel(object model, MissionContext context) {
            this.context = context;
            ChoiceQuestionModel submodel = (ChoiceQuestionModel)model;

            ApplyModel (submodel);
        }
    }

    public class ChoiceQuestionSignals {
        public const string QUESTION_CLICKED = "cmd://choice-question/question-clicked";
        public const string QUESTIONS_CHECKED = "cmd://choice-question/questions-checked";
    }
}
