/*
 * Mission screen that passes ApplyModel, with the same model and context, to the
 * BattleHalfTimeScreen injected as its screen component.
 */
using Fenremex.Core.Assets;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.SplashBattle
{
    using Mission;
    

    public class BattleHalfTimeScreenProxy : MonoBehaviourV2, IMissionScreen
    {
        [InjectComponent("screen")]
        private BattleHalfTimeScreen halfTimeScreen;

        public void ApplyModel(object model, MissionContext context)
        {
            halfTimeScreen.ApplyModel(model, context);
        }
    }
}
