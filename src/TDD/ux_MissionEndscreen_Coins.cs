/*
 * Test scene component that only injects the end-screen coins manager and does nothing else.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;

namespace Fenremex.TDD 
{
    public class ux_MissionEndscreen_Coins : MonoBehaviourV2 
    {
        #region ux Fields
        [InjectComponent("coins")] MissionEndscreenCoinsManager XPShield;
        #endregion
    }
}
