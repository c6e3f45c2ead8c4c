/*
 * Text-style delegate for a choice answer. It shows the answer text with an optional speaker
 * button and uses Animator triggers and text colors for hover, press, selected, right and wrong
 * states. Selection is toggled in WhenClicked and drives the text color after a press.
 */
using Fenremex.App.Arcade;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using UnityEngine;

namespace Fenremex.App.QuestionType_Choice {
    public class TextAnswerButton : MonoBehaviourV2, IChoiceAnswerDelegate {
        [InjectComponent("text")] FenremexText answerText;
        [InjectComponent("audio")] AudioButton audioButton;
        public Animator animator;
        public Transform animatorParent;
        public GameObject audioButtonHolder;
        public GameObject textHolder;

        /// <summary>
        /// Text colors are set in the inspector; textDown marks both a press and a selected answer.
        /// </summary>
        bool selected = false;
        public Color textDefault;
        public Color textDown;
        public Color textCorrect;
        public Color textWrong;

        public void Appear()
        {
            animator.SetTrigger("ButtonAppear");
            answerText.color = textDefault;
        }

        public void Disappear()
        {
            animator.SetTrigger("ButtonDisappear");
            answerText.color = textDefault;
        }

        public void ApplyModel(ContentModel model)
        {
            // Rebinding the animator and clearing the selection lets a reused button start
            // neutral.
            animator.Rebind();

            selected = false;
            answerText.color = textDefault;
            answerText.text = model.text;
            // The audio holder is shown only when the model has a clip.
            audioButtonHolder.gameObject.SetActive (model.audio_url_clip != null);

            // The audio button always gets a model, even with a null clip; its holder was hidden
            // above in that case.
            audioButton.ApplyModel(new AudioModel() {
                clip = model.audio_url_clip,
                audio_url = null,
            });

            animator.SetBool("IsMultiSelect", model.is_multiselect);

        }

        public void SetAnsweredCorrect()
        {   
            animator.SetTrigger("ButtonRight");
            answerText.color = textCorrect;
        }

        public void SetAnsweredWrong()
        {
            animator.SetTrigger("ButtonWrong");
            answerText.color = textWrong;
        }

        /// <summary>
        /// Always reports int.MaxValue and ignores SetFontSize, so it offers no size to share and
        /// accepts none.
        /// </summary>
        public int GetFontSize(){
            return int.MaxValue;
        }

        public void SetFontSize(int size){
        }

        public void OnPointerDown (){
            answerText.color = textDown;
        }

        public void OnPointerExit ()
        {   
            animator.SetBool ("PointerOver", false);
            animator.SetTrigger ("PointerMove");
        }

        public void OnPointerEnter ()
        {   
            animator.SetBool ("PointerOver", true);
            animator.SetTrigger ("PointerMove");
        }

        /// <summary>
        /// On release the color returns to textDown if selected, otherwise to textDefault.
        /// </summary>
        public void OnPointerUp ()
        {
            SetTextColor ();
        }

        public void WhenClicked() {
            selected = !selected;
            SetTextColor ();
            animator.SetBool("Selected", selected);
        }

        /// <summary>
        /// Default color first, then overridden when selected.
        /// </summary>
        void SetTextColor() {
            answerText.color = textDefault;
            if (selected) {
                answerText.color = textDown;
            }
        }
    }
}
