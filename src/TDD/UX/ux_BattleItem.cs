/*
 * Component test for a battle tile. It uses the battle-item test case URL and, before applying
 * each model, gives it the first avatar sprite from the data set, so dataSet needs at least one
 * avatar item.
 */
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC;

namespace Fenremex.TDD.UX
{
    public class ux_BattleItem : ComponentTester<BattleItemModel>
    {
        [InjectComponent("battleItem")]
        private BattleItem battleItem;

        public UserAvatarModelSet dataSet;

        protected override string TestCaseURL
        {
            get
            {
                return "/splash-battle/battle-item";
            }
        }

        void ApplyModel(BattleItemModel model)
        {
            model.avatar_url_sprite = dataSet.avatarItems[0].sprite;
            battleItem.ApplyModel(model);
        }
    }
}
