/*
 * Image-style delegate for a choice answer. Depending on the content it shows a colored tile with
 * text or a sprite, plus an optional speaker button. Selection, right, wrong and checked states
 * are shown through Animator parameters and triggers. Pointer callbacks from ChoiceAnswer are
 * ignored. GetFontSize and SetFontSize let outside code read the best-fit text size and then fix a
 * shared size.
 */
using Fenremex.App.Arcade;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.QuestionType_Choice{
    public class ImageAnswerButton : MonoBehaviourV2, IChoiceAnswerDelegate {

        [InjectComponent("text")]
        Text answerText;

        [InjectComponent("audio")]
        AudioButton audioButton;
        public GameObject audioButtonContainer;

        [Inject("mainCanvas")]
        Canvas mainCanvas;

        public Animator animator;
        public Transform animatorParent;
        public Image image;

        /// <summary>
        /// multiSelect is never read here; the multiselect look comes from model.is_multiselect in
        /// ApplyModel.
        /// </summary>
        bool multiSelect = false;
        bool selected = false;

        ContentModel model;

        void IChoiceAnswerDelegate.OnPointerExit()
        {}

        void IChoiceAnswerDelegate.OnPointerEnter()
        {}

        void IChoiceAnswerDelegate.OnPointerUp()
        {}

        void IChoiceAnswerDelegate.OnPointerDown()
        {}

        protected override void AfterAwake () {
        }

        /// <summary>
        /// Plays the answer's clip on touch only when no speaker button is shown, so the clip is
        /// not offered twice.
        /// </summary>
        void GenericButton_TouchDown()
        {
            if (model != null) {
                if(!model.speaker_visible && model.audio_url_clip != null) {
                    bus.Publish ("cmd://audio-clip/play", model.audio_url_clip);
                }
            }
        }

        /// <summary>
        /// Resets the animator and selection first, so a reused button starts neutral before the
        /// new content is applied.
        /// </summary>
        public void ApplyModel(ContentModel model) {
            this.model = model;

            if(animator != null) {
                animator.Rebind();
            }
            selected = false;

            // Color-info answers show best-fit text sized between 20 and 80 on a plain colored
            // tile. Other answers hide the text and show the sprite at full white tint.
            if (model.hasColorInfo) {
                image.sprite = null;
                image.color = model.backgroundColor;

                answerText.gameObject.SetActive(true);
                answerText.alignment = TextAnchor.MiddleCenter;
                answerText.horizontalOverflow = HorizontalWrapMode.Wrap;
                answerText.verticalOverflow = VerticalWrapMode.Overflow;
                answerText.resizeTextForBestFit = true;
                answerText.resizeTextMinSize = 20;
                answerText.resizeTextMaxSize = 80;
                answerText.text = model.text;
                answerText.color = model.foregroundColor;
                // Reads back the best-fit result into fontSize, using GetFontSize.
                answerText.fontSize = GetFontSize();
            } else {
                answerText.gameObject.SetActive(false);
                image.sprite = model.image_url_sprite;
                image.color = Color.white;
            }

            // A speaker appears only if the model asks for one and a clip is loaded; without a
            // container nothing changes.
            if(audioButtonContainer != null) {
                if (model.speaker_visible && model.audio_url_clip != null) {
                    audioButton.ApplyModel(new AudioModel() {
                        clip = model.audio_url_clip,
                    });
                    audioButtonContainer.SetActive(true);
                }else {
                    audioButtonContainer.SetActive(false);
                }
            }

            if (animator != null) {
                animator.SetBool("IsMultiSelect", model.is_multiselect);
                animator.SetBool("Selected", selected);
            }
        }

        public void Appear() {
            animator.SetTrigger("ButtonAppear");
        }

        public void SetAnsweredCorrect() {
            animator.SetTrigger("ButtonRight");
        }

        public void SetAnsweredWrong() {
            animator.SetTrigger("ButtonWrong");
        }

        /// <summary>
        /// Flips the selection, so a second click clears it, matching the deselect logic in the
        /// question model.
        /// </summary>
        public void WhenClicked() {
            selected = !selected;
            animator.SetBool("Selected", selected);
        }

        public void SetAnsweredChecked() {
            animator.SetTrigger("ButtonChecked");
        }

        /// <summary>
        /// Best-fit size is in canvas pixels, so it is divided by the scale factor. Example: 60 at
        /// scale 1.5 gives 40. Hidden text returns int.MaxValue.
        /// </summary>
        public int GetFontSize(){
            if (answerText.resizeTextForBestFit && answerText.IsActive()) {
                return (int)(answerText.cachedTextGenerator.fontSizeUsedForBestFit / mainCanvas.scaleFactor);
            } else if(answerText.IsActive()) {
                return answerText.fontSize;
            } else {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Turns off best fit so the given size stays as set.
        /// </summary>
        public void SetFontSize(int size){
            answerText.resizeTextForBestFit = false;
            answerText.fontSize = size;
        }
    }
}
