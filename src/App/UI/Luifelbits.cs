/*
 * Fills a marquee list wide enough to span the main canvas. It reads the first entry's minimum
 * width, then resolves enough further entries to cover the canvas width plus one.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using UnityEngine.UI;
namespace Fenremex.App.UI
{
    public class Luifelbits : MonoBehaviourV2 
    {
        [InjectComponent("marquiseListBuilder")] 
        ListBuilder marquiseListBuilder;

        [Inject("mainCanvas")] 
        Canvas mainCanvas;
        protected override void AfterAwake()
        {
            LayoutElement childLayoutElement = marquiseListBuilder.Resolve<LayoutElement>(0);
            int elementWidth =(int) childLayoutElement.minWidth;
            RectTransform rectTransform = mainCanvas.GetComponent<RectTransform>();
            int canvasWidth = (int)rectTransform.rect.width;
            // Example: a canvas 1080 wide with entries 300 wide gives 1080/300 = 3, plus 1 = 4, so
            // indexes 1 to 3 are resolved. Integer division truncates, and a zero width throws.
            int amountNeeded = (canvasWidth / elementWidth) + 1;
            // +1 since the first entry is already there
            for (var i = 1; i < amountNeeded; i++)
            {
               LayoutElement tempMarquiseContent = marquiseListBuilder.Resolve<LayoutElement>(i);
            }
        }
    }
}
