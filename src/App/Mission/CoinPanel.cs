/*
 * Reacts to each answered mission question. For correct answers, if coin travel is enabled, it
 * resets and triggers the coin animation from near the pointer. If audio feedback is on, it plays
 * a correct or incorrect sound for every answer. Both flags are set from outside: animation starts
 * off, audio starts on.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Widget.Characters2D;
using Fenremex.App.Question;

namespace Fenremex.App.Mission {
    public class CoinPanel : MonoBehaviourV2 {

        [Inject("mainCamera")]
        Camera mainCamera;

        [Inject("mainCanvas")]
        Canvas mainCanvas;
        public RectTransform animPivot;

        public Animator coinContainer;
        bool _coinAnimationActive;
        bool _audioFeedbackActive = true;
        public RectTransform rectTransform;

        public void SetCoinTravelAnimation(bool active) {
            _coinAnimationActive = active;
        }

        public void SetAudioFeedback(bool active) {
            _audioFeedbackActive = active;
        }

        [SubscribeAttribute("cmd://mission-playlist/question/answer-and-show-dyk")]
        public void OnQuestionAnsweredCorrectly(AnswerActionParameters ansParams) {
            // Only correct answers animate, and only when SetCoinTravelAnimation(true) was called
            // earlier.
            if (ansParams.is_correct && _coinAnimationActive) {
                coinContainer.gameObject.SetActive(true);
                // Rebinding resets the animator so the travel animation restarts cleanly even if a
                // previous run had not finished.
                coinContainer.Rebind();
                // The pointer position is divided by the canvas scale factor to convert screen
                // pixels into canvas units. Example: a panel of 1000 by 600, pointer at (400, 300)
                // and scale factor 2 give a size of (1000 - 200 - 200, 600 - 150 + 70) = (600,
                // 520).
                animPivot.sizeDelta = new Vector2(rectTransform.rect.width - Input.mousePosition.x / mainCanvas.scaleFactor - 200, rectTransform.rect.height - Input.mousePosition.y / mainCanvas.scaleFactor + 70);
                coinContainer.SetTrigger("Cointraveltrigger");
            }
            // Sound does not depend on the animation flag and plays for wrong answers as well.
            if (_audioFeedbackActive) {
                if (ansParams.is_correct) {
                    bus.Publish("cmd://audio-sfx/play", "sfx://question-answered/question-correct");
                }
                else {
                    bus.Publish("cmd://audio-sfx/play", "sfx://question-answered/question-incorrect");
                }
            }
        }

    }
}
