/*
 * Declares a drop target that takes a model and index, sets itself up, simulates or animates a
 * drop, and starts or stops receiving.
 */
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public interface IDropItemDelegate
    {
        void ApplyModel(DropItemModel model, int index);
        void initDroppable();
        void virtualDrop();
        void onDropTween();
        void SetReceiving();
        void StopReceiving();
    }
}
