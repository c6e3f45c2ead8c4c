/*
 * Test harness that renders a room join item from a RoomItemModel test case, looking up its image
 * sprite by name in the local icon list instead of downloading it.
 */
namespace Fenremex.TDD
{
    using Fenremex.Core.IOC;
    using App.LiveBattle;

    public class ux_LiveBattleRoomItem : ComponentTester<RoomItemModel>
    {
        [InjectComponent("prefab_RoomJoinItem")]
        private LiveBattleRoomItem roomJoinItem;

        [Inject("contentIcons")]
        private ImageItemList images;

        protected override string TestCaseURL { get { return "/live-battle/room"; } }

        private void ApplyModel(RoomItemModel model)
        {
            model.image_url_sprite = images.NameToSprite(model.image_url);
            roomJoinItem.ApplyModel(model);
        }
    }
}
