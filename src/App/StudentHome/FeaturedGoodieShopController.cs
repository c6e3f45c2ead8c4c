/*
 * Shows or hides the featured goodie shop panel. Visibility is recorded when the featured signal
 * arrives and applied, together with a fixed width and a last-sibling position, when the featured
 * list reports it is ready.
 */
using Fenremex.App.GoodieShop;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.StudentHome
{
  public class FeaturedGoodieShopController : MonoBehaviourV2
  {
    [InjectComponent("goodieShop")]
    GoodieShopMissionPanel goodiePanel;

    [InjectComponent("goodieShop")]
    Transform goodieTransform;

    [InjectComponent("goodieShop")]
    LayoutElement goodieLayoutElement;

    private bool isVisible;

    protected override void AfterAwake()
    {
      goodiePanel.gameObject.SetActive(false);
      this.isVisible = false;
    }

    [Subscribe("model://goodie-shop/featured")]
    public void WhenGoodieShopFeatured(JsonObject jsonObj)
    {
      // A null payload means the root response had no gift_shop key, so the panel will be hidden.
      isVisible = !(jsonObj == null);      
    }

    [Subscribe("model://content-tree/featured/ui-ready")]
    public void OnModelContentTreeFeaturedUIReady(float minWidth)
    {
      // Visibility is applied only here, so the layout changes once the featured list is ready.
      goodiePanel.gameObject.SetActive(isVisible);

      goodieLayoutElement.minWidth = minWidth;
      goodieLayoutElement.preferredWidth = minWidth;
      goodieTransform.SetAsLastSibling();
    }
  }
}
