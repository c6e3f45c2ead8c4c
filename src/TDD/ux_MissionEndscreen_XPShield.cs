/*
 * Test scene component that injects the end-screen XP shield manager; its AfterAwake hook is
 * empty.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;

namespace Fenremex.TDD 
{
    public class ux_MissionEndscreen_XPShield : MonoBehaviourV2 
    {
        #region ux Fields
        [InjectComponent("xpShield")] MissionEndscreenXPManager XPShield;
        #endregion

        protected override void AfterAwake()
        {
        }
    }
}
