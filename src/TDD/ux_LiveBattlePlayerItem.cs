/*
 * Test harness that renders a player item from a PlayerModel test case. It labels a coin button
 * with its command and resolves the avatar sprite from a local icon list.
 */
namespace Fenremex.TDD
{
    using Core.IOC;
    using App.UI;
    using App.LiveBattle;

    public class ux_LiveBattlePlayerItem : ComponentTester<PlayerModel>
    {
        [InjectComponent("prefab_LiveBattlePlayer")]
        private LiveBattlePlayerDisplay playerItem;

        [InjectComponent("coinButton")]
        private ActionButton coinButton;

        [Inject("contentIcons")]
        private ImageItemList images;

        protected override string TestCaseURL { get { return "/live-battle/player"; } }

        private void ApplyModel(PlayerModel model)
        {
            coinButton.ApplyModel(new ButtonModel
            {
                text = "ChangeToCoin",
                command = "cmd://change-to-coin-display"
            });
            // avatar_url is used as a name to look up in the icon list, not as an address to
            // download from.
            model.avatar_url_sprite = images.NameToSprite(model.avatar_url);
            playerItem.ApplyModel(model, 2, true);
        }
    }
}
