/*
 * Wraps the slot's child DragItem, passing Init and Appear on to it and exposing the slot to
 * paragraph layout as a plain game object. The sized Init also turns on the slot's layout element,
 * layout group and image, and sets the minimum size before handing that size to the item.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core.Math;
using UnityEngine.UI;
using Fenremex.App.UI.Paragraph;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public class DragSlot : MonoBehaviourV2, IParagraphObjectConvertable
    {
        [InjectComponent("dragItem")]
        private DragItem dragItem;

        public DragItem GetDragItem(){
            return dragItem;
        }

        public void Init(DragItemModel model, Transform dragLayer){
            dragItem.Init(model, dragLayer);
        }

        /// <summary>
        /// The slot object must carry a LayoutElement, a HorizontalOrVerticalLayoutGroup and an
        /// Image, because each is fetched and used directly.
        /// </summary>
        public void Init(DragItemModel model, Transform dragLayer, float width, float height){
            GetComponent<LayoutElement>().enabled = true;
            GetComponent<HorizontalOrVerticalLayoutGroup>().enabled = true;
            GetComponent<LayoutElement>().minWidth = width;
            GetComponent<LayoutElement>().minHeight = height;
            GetComponent<Image>().enabled = true;
            dragItem.Init(model, dragLayer, width, height);
        }

        public void Appear(){
            dragItem.Appear();
        }
        public ParagraphObject ToParagraphObject()
        {
            return new ParagraphObjectGameObject(this, gameObject);
        }
    }
}
