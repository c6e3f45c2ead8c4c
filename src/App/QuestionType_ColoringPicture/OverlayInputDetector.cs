/*
 * Turns a click on this object into a bus command saying the coloring-picture tool overlay was
 * clicked. The event data is not sent.
 */
namespace Fenremex.App.QuestionType_ColoringPicture {
    using UnityEngine;
    using UnityEngine.EventSystems;
    using Fenremex.Core;
    using Fenremex.Core.IOC;
    using Fenremex.Core.ZeroQ;

    public class OverlayInputDetector : MonoBehaviourV2, IPointerClickHandler {

        public void OnPointerClick(PointerEventData eventData) {
            bus.Publish("cmd://coloring-picture-question/clicked-tool-overlay");
        }
    }
}
