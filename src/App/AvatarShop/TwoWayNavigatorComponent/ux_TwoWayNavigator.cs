/*
 * Drives a TwoWayNavigator with a fixed sample model: 2 items at 2 per page make one page, so the
 * title reads 1 / 1 and both arrows are hidden.
 */
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.AvatarShop.TwoWayNavigatorComponent
{
    public class ux_TwoWayNavigator : MonoBehaviourV2
    {
        [InjectComponent("navigator")]
        TwoWayNavigator TwoWayNavigator;

        protected override void AfterAwake()
        {
            TwoWayNavigator.ApplyModel(new TwoWayNavigatorModel()
            {
                ItemsCount = 2,
                ItemsPerPage = 2
            });
        }
    }
}
