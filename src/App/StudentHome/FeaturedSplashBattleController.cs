/*
 * Places the featured splash battle tile inside the featured strip. The featured-battle message
 * only records whether a battle exists and applies its model. Showing the tile, matching the
 * mission tile width and choosing its position all wait for the strip's ui-ready message.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.LiveBattle;
using Fenremex.App.SplashBattle;
using SimpleJson;
using Fenremex.Core.Modelize;
using System.Linq;

namespace Fenremex.App.StudentHome
{
	public class FeaturedSplashBattleController : MonoBehaviourV2 
    {
        /// <summary>
        /// All three fields resolve the same named child, seen as panel, transform and layout
        /// element.
        /// </summary>
        [InjectComponent("splashBattle")]
        private SplashBattleMissionPanel splashBattle;

        [InjectComponent("splashBattle")]
        private Transform splashBattleTransform;

        [InjectComponent("splashBattle")]
        private LayoutElement splashBattleLayoutElement;

        [Inject]
        IModelizer modelizer;

        private bool isVisible;

        private string[] takeSplashActionStatuses = new[] { "challenged", "result_available" };

        protected override void AfterAwake()
        {
            splashBattle.gameObject.SetActive(false);
            isVisible = false;
        }

        [Subscribe("model://splash-battle/featured")]
        public void WhenSplashFeatured(JsonObject jsonObj)
        {
			// A null payload hides the tile on the next ui-ready and leaves the previous model in
			// place.
			isVisible = jsonObj != null;
			if (this.isVisible)
			{
				splashBattle.ApplyModel(modelizer.Modelize<BattleItemModel>(jsonObj));
			}
        }

        [Subscribe("model://content-tree/featured/ui-ready")]
        public void OnModelContentTreeFeaturedUIReady(float minWidth)
        {
            splashBattle.gameObject.SetActive(isVisible);

            splashBattleLayoutElement.minWidth = minWidth;
            splashBattleLayoutElement.preferredWidth = minWidth;

            // Challenged or result_available battles move to the front of the strip; any other
            // status, including null, goes to the end.
            if (takeSplashActionStatuses.Contains(splashBattle.battleItemStatus))
            {
                splashBattleTransform.SetAsFirstSibling();
            }
            else
            {
                splashBattleTransform.SetAsLastSibling();
            }
        }
	}
}
