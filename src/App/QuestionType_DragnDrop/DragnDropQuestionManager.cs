/*
 * Screen for drag-and-drop questions. It builds the question model from JSON and gives the
 * draggables and droppables to their managers. It then reacts to DragItem bus events. start-drag
 * records the scroll state. dragging scrolls the list so the view follows the pointer.
 * draggable-dropped scores the pairing, and once every item is answered it reports the result and
 * tells placed items to show their state. start-drag must come before dragging, because it sets
 * the scroller height and the restart flag.
 */
namespace Fenremex.App.QuestionType_DragnDrop {
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    using Fenremex.App.Arcade;
    using Fenremex.App.Mission;
    using Fenremex.App.Question;
    using Fenremex.Core;
    using Fenremex.Core.IOC;
    using Fenremex.Core.ZeroQ;
    using Fenremex.Core.Logging;

    public class DragnDropQuestionManager : MonoBehaviourV2, IMissionScreen {
        DragnDropQuestionModel model;
        public DragItemsManager dragManager;
        public DropItemsManager dropManager;
        public ScrollRect scroller;
        float scrollerRectHeight;
        public RectTransform scrollContent;
        /// <summary>
        /// Scroller's normalized vertical position when the drag began.
        /// </summary>
        float startScrollPosition;
        /// <summary>
        /// Pointer height as a 0..1 fraction of the scroller, taken on the first dragging event of
        /// a drag.
        /// </summary>
        float startViewPosition;
        bool restartScroll;
        MissionContext context;

        [Inject]
        ITimelineManager timeline;
        [Inject]
        DragnDropQuestionModelBuilder modelBuilder;
        [InjectComponent("question")]
        QuestionText question;

        public void ApplyModel(object bareModel, MissionContext context) {
            DragnDropQuestionModel model = modelBuilder.Build((SimpleJson.JsonObject)bareModel);
            ApplyModel(model, context);
        }

        public void ApplyModel(DragnDropQuestionModel model, MissionContext context) {
            this.model = model;
            this.context = context;
            this.model.Init();
            question.ApplyModel(model.question_text);
            dragManager.ApplyModel(model.draggables);
            dropManager.ApplyModel(model.possible_droppables);
        }

        [Subscribe("cmd://dragndrop-question/draggable-dropped")]
        public void OnDropped(DragItem dragItem) {
            logger.Debug("are you called {0} {1}", dragItem.model, dragItem.dropped);
            // An unplaced item is scored against a null drop model.
            DropItemModel dropItemModel = dragItem.dropped == null ? null : dragItem.dropped.model;
            model.Process(dragItem.model, dropItemModel);

            GiveFeedBack();
        }

        [Subscribe("cmd://dragndrop-question/dragging")]
        public void OnDraggingItem(PointerEventData eventData) {
            Vector2 localPointMouse;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(scroller.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out localPointMouse);

            Vector2 localPointContent;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(scrollContent, eventData.position, eventData.pressEventCamera, out localPointContent);

            // Shifts the centre-based local y to a distance from the scroller's bottom, so
            // progress is 0 at the bottom and 1 at the top.
            float localPivotYInScroller = localPointMouse.y + scroller.GetComponent<RectTransform>().rect.height * 0.5f;
            float progress = localPivotYInScroller / scrollerRectHeight;
            if (restartScroll) {
                startViewPosition = progress;
                restartScroll = false;
            }

            float targetPosition = (progress - startViewPosition + startScrollPosition);
            float min = 0 - startViewPosition + startScrollPosition;
            float max = 1 - startViewPosition + startScrollPosition;

            // With max - min = 1 this works out to min + (1 - min) * progress. Example: start
            // scroll 0.5 and start pointer 0.2 give min 0.3. The pointer at the bottom scrolls to
            // 0.3, halfway to 0.65, and the top to 1. The clamp covers a min below 0.
            float result = GetValueInRange(targetPosition, min, 1, min, max);
            scroller.verticalNormalizedPosition = Mathf.Clamp(result, 0, 1);
        }

        private float GetValueInRange(float val, float a, float b, float min, float max) {
            float aDiff = b - a;
            float progressDiff = val - min;
            float c = aDiff * progressDiff;
            float fMaximum = max - min;
            return c / fMaximum + a;
        }

        [Subscribe("cmd://dragndrop-question/start-drag")]
        public void OnStartDragItem(PointerEventData eventData) {
            startScrollPosition = scroller.verticalNormalizedPosition;
            restartScroll = true;
            scrollerRectHeight = scroller.GetComponent<RectTransform>().rect.height;
        }

        private void Process(DragItemModel draggable, DropItemModel droppable) {
            model.Process(draggable, droppable);
        }

        private void GiveFeedBack() {
            // Nothing is reported until every draggable has been answered.
            if (!model.DoesAllAnswered) return;

            bool ret = model.IsAnsweredCorrect;

            logger.Info("----Question answered: {0}", ret);
            context.AnswerAndNext(ret);

            // Only slots holding an item get updated, which plays each item's result sound and
            // visual.
            for (int i = 0; i < dropManager.dropItems.Count; i++) {
                var drop = dropManager.dropItems[i];
                if (drop.draggable != null) {
                    drop.draggable.UpdateState();
                }
            }
        }
    }
}
