/*
 * Fills the featured mission strip when the featured content-tree message arrives: one MissionItem
 * panel per child of featured_missions, each given the same width, derived from the strip's height
 * at a 700:940 tile ratio. It then publishes that width on the ui-ready topic for sibling tiles
 * such as the splash battle panel.
 */
using Fenremex.App.Mission;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Modelize;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.StudentHome
{
    public class FeaturedMissionScrollContainer : MonoBehaviourV2
    {
        public HorizontalOrVerticalLayoutGroup layoutGroup;
    	
        [InjectComponent("featuredList")]
        ListBuilder _listBuilder;

        [Inject]
        Fenremex.App.Mission.ContentTreeModel model;
        [Inject]
        ITimelineManager timeline;
        [Inject]
        IModelizer modelizer;

        private const float TILE_WIDTH = 700;
        private const float TILE_HEIGHT = 940;

        [Subscribe("model://content-tree/featured")]
        public void WhenDataReady()
        {
            StartCoroutine(WhenDataReadyCoroutine());
        }

        private IEnumerator WhenDataReadyCoroutine()
        {
            // Waits until the end of the frame so the parent's rect height is final before
            // measuring.
            yield return new WaitForEndOfFrame();

            // Example: a parent height of 1000 with 30 top and 30 bottom padding gives 940 * 700 /
            // 940 = 700.
            var tileSize = gameObject.transform.parent.gameObject.GetComponent<RectTransform>();
            //calculate min width by aspect ratio
            float minWidth = ((tileSize.rect.height - layoutGroup.padding.top - layoutGroup.padding.bottom) * TILE_WIDTH / TILE_HEIGHT);

            var navRootNode = model.featured_missions;
            var models = navRootNode.children;
            _listBuilder.Ensure(models.Count);

            for (int i=0; i < models.Count; i++)
            {
                var panel = _listBuilder.Resolve<MissionItem>(i);
                // Every child must be a MissionItemModel, otherwise the cast throws.
                panel.ApplyModelPanel((MissionItemModel) models[i]);
                var layoutElement = panel.GetComponent<LayoutElement>();
                layoutElement.minWidth = minWidth;
                layoutElement.preferredWidth = layoutElement.minWidth;
            }

            bus.Publish("model://content-tree/featured/ui-ready", minWidth);
        }
    }
}
