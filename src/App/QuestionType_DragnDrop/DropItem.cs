/*
 * Drop slot behaviour. It binds a DropItemModel and registers itself as the model's controller,
 * and it passes display work to a sibling IDropItemDelegate. A drop target accepts one DragItem, a
 * slot that is not a target plays its audio on touch, and carrying an item over the slot
 * highlights it. For paragraph layout, the slot converts into a ParagraphObject built from what it
 * holds.
 */
using SimpleJson;
using Fenremex.Core.Math;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.App.UI.Paragraph;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public class DropItem : MonoBehaviourV2, IParagraphObjectConvertable, IDropHandler, IPointerDownHandler
      , IPointerEnterHandler, IPointerExitHandler
    {
        public DropItemModel model;
        public DragItem draggable;
        IDropItemDelegate dropItemDelegate;

        protected override void AfterAwake()
        {
            // ApplyModel and the pointer handlers all use this delegate, so a sibling component
            // implementing IDropItemDelegate is required.
            dropItemDelegate = GetComponent<IDropItemDelegate>();
        }

        public void ApplyModel(DropItemModel model, int index){
            this.model = model;
            this.model.controller = this;
            dropItemDelegate.ApplyModel(this.model,index);
        }

        /// <summary>
        /// Clears the model's answer state and frees the slot for another drop.
        /// </summary>
        public void ResetState(){
            model.Reset();
            draggable = null;
        }

        public void OnDrop(PointerEventData data)
        {
            // Drops on slots that are not targets are ignored, and so are drops on a slot that
            // already holds an item. The first item stays until ResetState.
            if (!model.drop_target) return;
            if (draggable != null) return;

            DragItem dragItem = data.pointerDrag.GetComponent<DragItem>();

            if (dragItem != null){
                dragItem.SetDropParent(this);
                draggable = dragItem;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if(!model.drop_target)
            {
                bus.Publish("cmd://audio-clip/play", model.model.audio_url_clip);
            }
        }

        public void OnPointerEnter(PointerEventData data)
        {
            // The highlight only reacts while the pointer carries an object with a DragItem. Any
            // slot is marked as receiving, but only targets play the light-up sound.
            if (data.pointerDrag != null)
            {
                DragItem dragItem = data.pointerDrag.GetComponent<DragItem>();

                if (dragItem != null){
                    if(model.drop_target)
                    { 
                        bus.Publish("cmd://audio-sfx/play", DragnDropSignals.slot_lightup);
                    }
                    dropItemDelegate.SetReceiving();
                }
            }
        }

        public void OnPointerExit (PointerEventData eventData)
        {
            // StopReceiving is called on every exit, even when receiving never started.
            dropItemDelegate.StopReceiving();
        }

        public ParagraphObject ToParagraphObject()
        {
            Text text = GetComponentInChildren<Text>();
            LayoutElement layout = GetComponent<LayoutElement>();
            // Precedence is the held item, then the slot's own Text, then its LayoutElement. A
            // held item gets a width of at least 150, so a minWidth of 120 gives 150 and 200 stays
            // 200. Its height is fixed at 90, and the paragraph object is built on the item's
            // parent.
            if (draggable != null)
            {
                Text text2 = draggable.gameObject.GetComponentInChildren<Text>();
                LayoutElement layout2 = draggable.gameObject.GetComponent<LayoutElement>();
                float width = Mathf.Max(150,layout2.minWidth);
                int height = 90;

                return new ParagraphObjectTextWithDimension(draggable, draggable.gameObject.transform.parent.gameObject, text2, new UnityEngine.Vector2(width, height));

            }else if (text != null)
            {
                return new ParagraphObjectText(this, gameObject, text);
            }
            else if (layout != null)
            {
                // Width comes from the layout's minWidth, and the height is again a fixed 90.
                return new ParagraphObjectWithDimension(this, gameObject, new UnityEngine.Vector2(layout.minWidth, 90));
            }

            logger.Error("You are trying to convert DropItem to ParagraphObject without sufficient data. Fix this.");

            // When none of the three sources is present, callers receive null.
            return null;
        }
    }
}
