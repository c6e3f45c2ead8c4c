/*
 * Declares a draggable item that takes a model, optionally with a width and height, updates its
 * answered state, appears, and reacts to drags and valid drops.
 */
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public interface IDragItemDelegate
    {
        void ApplyModel(DragItemModel model);
        void ApplyModel(DragItemModel model, float width, float height);

        void UpdateState(AnsweredState state);
        void Appear();
        void OnValidDrop();

        void OnBeginDrag();
        void OnEndDrag();
    }
}
