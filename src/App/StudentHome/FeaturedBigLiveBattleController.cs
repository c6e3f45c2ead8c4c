/*
 * Shows or hides the featured big live battle panel. The featured signal only records whether the
 * root response contained the item. The stored flag, a width and a last-sibling position are
 * applied when the featured list reports it is ready.
 */
using Fenremex.App.LiveBattle;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.StudentHome
{
  public class FeaturedBigLiveBattleController : MonoBehaviourV2
  {
    [InjectComponent("bigLiveBattle")]
    BigLiveBattleMissionPanel blbPanel;

    [InjectComponent("bigLiveBattle")]
    Transform blbTransform;

    [InjectComponent("bigLiveBattle")]
    LayoutElement blbLayoutElement;

    private bool isVisible;

    protected override void AfterAwake()
    {
      blbPanel.gameObject.SetActive(false);
      this.isVisible = false;
    }

    [Subscribe("model://big-live-battle/featured")]
    public void WhenBigLiveBattleFeatured(JsonObject jsonObj)
    {
      // A null payload means the root response had no live_battle key, so the panel stays hidden.
      isVisible = !(jsonObj == null);
    }

    [Subscribe("model://content-tree/featured/ui-ready")]
    public void OnModelContentTreeFeaturedUIReady(float minWidth)
    {
      blbPanel.gameObject.SetActive(isVisible);

      // Both the minimum and preferred widths are set to the given width; the panel is then moved
      // to the end of its layout group.
      blbLayoutElement.minWidth = minWidth;
      blbLayoutElement.preferredWidth = minWidth;
      blbTransform.SetAsLastSibling();
    }
  }
}
