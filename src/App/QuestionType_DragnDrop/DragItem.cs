/*
 * Draggable answer for a drag-and-drop question. A drag resets any earlier placement, moves the
 * item to the drag layer and makes it follow the pointer. At the end of the drag it either stays
 * in the drop item a drop handler assigned, or returns to its origin. It publishes start-drag,
 * dragging and draggable-dropped on the bus, where the question manager scores answers and
 * auto-scrolls. Visuals and animation go to an IDragItemDelegate on the same GameObject, fetched
 * in AfterAwake, so that must run before any ApplyModel.
 */
namespace Fenremex.App.QuestionType_DragnDrop {
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    using Fenremex.Core.IOC;
    using Fenremex.Core.Logging;
    using Fenremex.Core.ZeroQ;

    public class DragItem : MonoBehaviourV2, IEndDragHandler, IBeginDragHandler, IDragHandler, IDropHandler, IPointerDownHandler, IPointerUpHandler {
        public DragItemModel model;
        public Image image;
        /// <summary>
        /// Drop item currently holding this item; null while unplaced or being dragged.
        /// </summary>
        public DropItem dropped;
        public Transform origin;
        public Transform dragLayer;
        /// <summary>
        /// Drop item held at the end of the last drag. It outlives the reset in OnBeginDrag, so
        /// another item's OnDrop can read it to know where a swap partner came from.
        /// </summary>
        public DropItem lastDropped;
        IDragItemDelegate dragItemDelegate;

        protected override void AfterAwake() {
            dragItemDelegate = GetComponent<IDragItemDelegate>();
        }

        public void Init(DragItemModel model, Transform dragLayer) {
            this.dragLayer = dragLayer;
            ApplyModel(model);
        }

        public void ApplyModel(DragItemModel model) {
            this.model = model;
            // Only this overload sets the sprite; the sized overload leaves the image to the
            // delegate.
            image.sprite = model.model.image_url_sprite;
            // Whatever parent the item has when the model is applied becomes its home, so apply
            // the model while it sits in its starting slot.
            origin = this.transform.parent;
            dragItemDelegate.ApplyModel(model);
        }

        public void Init(DragItemModel model, Transform dragLayer, float width, float height) {
            this.dragLayer = dragLayer;
            ApplyModel(model, width, height);
        }

        public void ApplyModel(DragItemModel model, float width, float height) {
            this.model = model;
            origin = this.transform.parent;
            dragItemDelegate.ApplyModel(model, width, height);
        }

        public void SetDropParent(DropItem dropItem) {
            // Centres the item in the slot and records it as both current and last drop. It does
            // not set the slot's draggable; OnDrop does that itself.
            this.transform.SetParent(dropItem.transform);
            this.transform.localPosition = Vector3.zero;
            dropped = dropItem;
            lastDropped = dropItem;
            bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/drop-start");
            dragItemDelegate.OnValidDrop();
        }

        public void OnDropEnd() {
            bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/drop-end");
        }

        public void UpdateState() {
            // States without a case play no sound, but the delegate still gets the state.
            switch (model.state) {
                case Arcade.AnsweredState.correct:
                    bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/correct");
                    break;
                case Arcade.AnsweredState.incorrect:
                    bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/incorrect");
                    break;
                case Arcade.AnsweredState.corrected:
                    bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/corrected");
                    break;
            }
            dragItemDelegate.UpdateState(model.state);
        }

        public void ResetState() {
            // Frees the slot before clearing the answer, so an unplaced item only resets its
            // model.
            if (dropped != null) {
                dropped.ResetState();
                dropped = null;
            }
            model.Reset();
        }

        public virtual void PullBack() {
            this.transform.SetParent(origin);
            this.transform.localPosition = Vector3.zero;
        }

        // -------------------------------------------
        // EventTrigger to bus
        // -------------------------------------------

        public void OnPointerDown(PointerEventData eventData) {

            // Play the dragged item's audio here if one exists. Otherwise play default sfx.
            if (model != null && model.model != null && model.model.audio_url_clip != null) {
                bus.Publish("cmd://audio-clip/play", model.model.audio_url_clip);
            } else {
                bus.Publish("cmd://audio-sfx/play", "sfx://dnd-question/pick-up");
            }

            dragItemDelegate.OnBeginDrag();
        }

        public void OnPointerUp(PointerEventData eventData) {
            dragItemDelegate.OnEndDrag();
        }

        public void OnBeginDrag(PointerEventData eventData) {
            // Stops this image from catching the raycast, so the drop event reaches the slot or
            // item underneath.
            image.raycastTarget = false;
            ResetState();
            this.transform.SetParent(dragLayer);
            bus.Publish("cmd://dragndrop-question/start-drag", eventData);
        }

        public void OnEndDrag(PointerEventData eventData) {
            // A non-null dropped means a drop handler placed the item during this drag; otherwise
            // it goes home and loses its placement.
            if (dropped == null) {
                logger.Debug("Pull back ghost");
                PullBack();
                ResetState();
                lastDropped = null;
            } else {
                lastDropped = dropped;
            }

            // Makes the item hit-testable again so it can be picked up or become a swap target.
            image.raycastTarget = true;

            bus.Publish("cmd://dragndrop-question/draggable-dropped", this);
        }

        // EventTrigger to Detector
        // only call one time even double drop, draggable always drag
        public void OnDrop(PointerEventData data) {
            // Runs on an item already in a slot when another item is dropped on it. Example: A is
            // in S1 and B is dragged from S2. A moves to S2 and B takes S1. If B came from outside
            // any slot, A returns to its origin.
            if (dropped != null && data.pointerDrag != null) {
                DropItem swapDropItem = dropped;
                DragItem swapDragItem = data.pointerDrag.GetComponent<DragItem>();
                DropItem thirdPartyDrop = swapDragItem.lastDropped;

                if (thirdPartyDrop != null) {
                    // this dragItem drop on it's released dropItem, and the that released drop item passed to the one(swapDragItem) that dragging
                    SetDropParent(swapDragItem.lastDropped);
                    thirdPartyDrop.draggable = this;
                } else {
                    ResetState();
                    PullBack();
                    lastDropped = null;
                }

                // drag item drop on destinated dropItem, and the dropitem's referenced one will be passed to the draging one as it's released one
                swapDragItem.SetDropParent(swapDropItem);
                swapDropItem.draggable = swapDragItem;
                bus.Publish("cmd://dragndrop-question/draggable-dropped", this);
            }
        }

        public void OnDrag(PointerEventData eventData) {
            Vector3 globalMousePosition;
            // Moves only when the pointer projects onto the item's plane, then reports so the
            // manager can auto-scroll.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out globalMousePosition)) {
                gameObject.GetComponent<RectTransform>().transform.position = globalMousePosition;
                bus.Publish("cmd://dragndrop-question/dragging", eventData);
            }
        }

        // ===============================================
        // Capture Image Mode
        // ===============================================

        public void Appear() {
            dragItemDelegate.Appear();
        }
    }
}
