/*
 * Answer state for a draggable, plus its answer order and how it is matched to a drop target: by
 * text when match_by_text is set, otherwise by image URL.
 */
namespace Fenremex.App.QuestionType_DragnDrop {
    using Fenremex.App.Arcade;

    public class DragItemModel : ContentStateModel {
        public bool match_by_text = false;
        public int order { get; private set; }

        public void UserAnswered(bool is_correct, int order) {
            this.order = order;
            base.UserAnswered(is_correct);
        }

        public override void Reset() {
            order = 0;
            base.Reset();
        }

        public bool Match(DropItemModel source) {
            if (match_by_text) {
                return model.text.Equals(source.model.text);
            } else {
                return model.image_url.Equals(source.model.image_url);
            }
        }
    }
}
