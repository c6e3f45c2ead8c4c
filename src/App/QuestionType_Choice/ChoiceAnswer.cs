/*
 * One choice-question answer button, built around a ChoiceAnswerModel. Unity pointer events and
 * clicks are passed on to an IChoiceAnswerDelegate, which draws the text or image variant. A click
 * publishes a sound effect and the button's command, with the answer state model as payload;
 * ChoiceQuestionPanel subscribes to that command to count the answer. After checking, UpdateState
 * picks the right or wrong look from the state flags.
 */
using Fenremex.App.Arcade;
using Fenremex.Core;
using Fenremex.Core.Common;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.EventSystems;

namespace Fenremex.App.QuestionType_Choice
{
    public class ChoiceAnswer : MonoBehaviourV2, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler, IPointerEnterHandler {
        /// <summary>
        /// Both this Animator and the delegate below are injected from the same "content" child.
        /// </summary>
        [InjectComponent("content")]
        private Animator animator;

        [InjectComponent("content")]
        internal IChoiceAnswerDelegate answerDelegate;

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            answerDelegate.OnPointerUp ();
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {	
            answerDelegate.OnPointerDown ();
        }

		public ChoiceAnswerModel stateModel { get; private set; }
		public ContentModel model { get { return stateModel.model; } }

        public void Appear() {
            animator.SetTrigger("ButtonAppear");
        }

        public void Disappear() {
            animator.SetTrigger("ButtonDisappear");
        }

        /// <summary>
        /// Must run before UpdateState, WhenClicked or the model property are used, since they read
        /// stateModel.
        /// </summary>
        public void ApplyModel(ChoiceAnswerModel model) {
			stateModel = model;
			answerDelegate.ApplyModel(stateModel.model);
        }

        /// <summary>
        /// Unanswered buttons are left as they are. Missed correct answers (isCorrected) and
        /// correctly chosen answers both get the right look; any other answered button gets the
        /// wrong look.
        /// </summary>
        public void UpdateState() {
            if (!stateModel.isAnswered) {
                return;
            }

            if (stateModel.isCorrected) {
                answerDelegate.SetAnsweredCorrect();
            }else if (stateModel.isCorrectlyAnswered) {
                answerDelegate.SetAnsweredCorrect();
            } else {
                answerDelegate.SetAnsweredWrong();
            }
        }

        /// <summary>
        /// The button command is ChoiceQuestionSignals.QUESTION_CLICKED with this answer's state
        /// model as source. The command is published before the delegate toggles its selected look.
        /// </summary>
        public void WhenClicked()
        {
            if (stateModel == null) {
                return;
            }

            bus.Publish("cmd://audio-sfx/play", stateModel.buttonModel.audioFX_clipName);
            bus.Publish(stateModel.buttonModel.command, stateModel.buttonModel.source);

    		answerDelegate.WhenClicked ();
        }

        public void OnPointerExit (PointerEventData eventData) {
            answerDelegate.OnPointerExit ();
        }

        public void OnPointerEnter (PointerEventData eventData) {
            answerDelegate.OnPointerEnter ();
        }
    }
}
