/*
 * Image-based delegate for a drop slot. It swaps its own Image between targetImage and
 * activeTargetImage as receiving is turned on or off. Entries that are not drop targets show their
 * content through the answer button. AfterAwake must run before either receiving call.
 */
namespace Fenremex.App.QuestionType_DragnDrop {
    using UnityEngine;
    using UnityEngine.UI;

    using Fenremex.App.QuestionType_Choice;
    using Fenremex.Core.IOC;
    using Fenremex.Core.ZeroQ;

    public class QuestionMediaDropItem : MonoBehaviourV2, IDropItemDelegate {
        [InjectComponent("imageAnswer")]
        ImageAnswerButton imageAnswer;
        public Sprite targetImage;
        public Sprite activeTargetImage;
        Image targetImageHolder;
        public Color deactiveTextColor;
        public Color activeTextColor;

        protected override void AfterAwake() {
            targetImageHolder = GetComponent<Image>();
        }

        public void ApplyModel(DropItemModel model, int index) {
            // Drop targets stay empty; only other entries show their image.
            if (!model.drop_target) {
                imageAnswer.ApplyModel(model.model);
                imageAnswer.Appear();
            }
        }

        public void initDroppable() {
        }

        public void virtualDrop() {
        }

        public void onDropTween() {
        }

        public void SetReceiving() {
            targetImageHolder.sprite = activeTargetImage;
        }

        public void StopReceiving() {
            targetImageHolder.sprite = targetImage;
        }
    }
}
