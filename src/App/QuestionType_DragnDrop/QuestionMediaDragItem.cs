/*
 * Image-based visual delegate for DragItem. It passes the content to an ImageAnswerButton and
 * fires animator triggers for press, release and a valid drop. It shows correct or wrong, and
 * shows corrected as correct.
 */
namespace Fenremex.App.QuestionType_DragnDrop {
    using UnityEngine;
    using UnityEngine.EventSystems;

    using Fenremex.App.Arcade;
    using Fenremex.App.QuestionType_Choice;
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using Fenremex.Core.ZeroQ;

    public class QuestionMediaDragItem : MonoBehaviourV2, IDragItemDelegate {
        [InjectComponent("imageAnswer")]
        ImageAnswerButton imageAnswer;

        /// <summary>
        /// This delegate does nothing with the sized overload, so the width and height are ignored.
        /// </summary>
        void IDragItemDelegate.ApplyModel(DragItemModel model, float width, float height) {
        }

        void IDragItemDelegate.Appear() {
            imageAnswer.Appear();
        }

        void IDragItemDelegate.OnValidDrop() {
            GetComponent<Animator>().SetTrigger("ButtonDrop");
        }

        void IDragItemDelegate.OnBeginDrag() {
            imageAnswer.GetComponent<Animator>().SetTrigger("PointerDown");
        }

        void IDragItemDelegate.OnEndDrag() {
            // A release fires both PointerCancel and PointerUp on the answer button's animator.
            imageAnswer.GetComponent<Animator>().SetTrigger("PointerCancel");
            imageAnswer.GetComponent<Animator>().SetTrigger("PointerUp");
        }

        public void UpdateState(AnsweredState state) {
            if (state == AnsweredState.correct) imageAnswer.SetAnsweredCorrect();
            if (state == AnsweredState.incorrect) imageAnswer.SetAnsweredWrong();
            if (state == AnsweredState.corrected) imageAnswer.SetAnsweredCorrect();
        }

        public void ApplyModel(DragItemModel model) {
            imageAnswer.ApplyModel(model.model);
        }
    }
}
