/*
 * Memory card component. It keeps its model, shows the content through an image answer button and
 * plays named animator states. It reports clicks, and the end of the show and hide animations, on
 * the bus with itself as payload, so a listener can tell which card acted.
 */
using Fenremex.App.Arcade;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.QuestionType_Memory
{
    public class MemoryItem : MonoBehaviourV2
    {
        public MemoryItemModel model;
        public Animator animator;
        public Transform content;
        [InjectComponent(ComponentId.ImageAnswerButton)]
        internal ImageAnswerButton imageAnswerButton;
        [HideInInspector]
        public bool isShowingFirstTime;

        /// <summary>
        /// Stores the card model and passes its inner content model on to the button.
        /// </summary>
        public void ApplyModel(MemoryItemModel model)
        {
            this.model = model;
            imageAnswerButton.ApplyModel(model.model);
        }

        #region animation events
        public void HideCard()
        {
            animator.Play("MemoryCard-RevealFront");
        }

        public void HideCardEnded()
        {
            bus.Publish("cmd://memory-question/card/hide/ended", this);
        }

        public void ShowCard()
        {
            animator.Play("MemoryCard-RevealBack");
        }

        public void AnimateRight()
        {
            animator.Play("MemoryCard-FeedbackRight");
        }

        public void AnimateWrong()
        {
            animator.Play("MemoryCard-FeedbackWrong");
        }

        public void ShowCardEnded()
        {
            bus.Publish("cmd://memory-question/card/show/ended", this);
        }

        public void DisableContent()
        {
            imageAnswerButton.gameObject.SetActive(false);
        }
        #endregion

        public void ResetPosition()
        {
            animator.Play("idle");
        }

        /// <summary>
        /// Publishes a flip request with this card as payload; this method does not animate the
        /// card.
        /// </summary>
        public void WhenClicked()
        {
            bus.Publish("cmd://memory-question/card-potential/flip", this);
        }

        /// <summary>
        /// content is destroyed explicitly together with the card.
        /// </summary>
        public void OnDestroy()
        {
            GameObject.Destroy((content.gameObject));
        }
    }
}
