/*
 * State of one drop slot: builder flags, display order and the DropItem that controls it.
 * UpdateState records correctness through ContentStateModel's UserAnswered.
 */
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public class DropItemModel: ContentStateModel
    {
        public bool is_being_dragged;
        public DropItem controller;
        public string correct_answer;
        public bool drop_target;
        public bool isBold;
        public bool isItalic;
        public bool isUnderline;
        public int display_order;

        public void UpdateState(bool is_correct){
            UserAnswered(is_correct);
        }
    }
}
