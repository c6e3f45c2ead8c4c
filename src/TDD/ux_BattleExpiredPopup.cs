/*
 * Component test for the expired popup. It reuses the battle-item test case URL and passes each
 * model to the injected BattleExpiredPopup, which only sets localized texts and its Ok button.
 */
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC;
using Fenremex.Core.Assets;
using UnityEngine;

namespace Fenremex.TDD
{
    public class ux_BattleExpiredPopup : ComponentTester<BattleItemModel>
    {
        [Inject]
        private Fenremex.Core.i18n.Babel babel;
        
        protected override string TestCaseURL
        {
            get
            {
                return "/splash-battle/battle-item";
            }
        }

        public void StubVoidToGetStringsToBabel()
        {
        }

        void ApplyModel(BattleItemModel model)
        {
            battleExpiredPopup.ApplyModel(model);
        }

        [InjectComponent("BattleExpiredPopup")]
        private BattleExpiredPopup battleExpiredPopup;

    }
}
