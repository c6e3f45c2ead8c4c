/*
 * Sets up a shop tile in AfterAwake: its button sends the tile-clicked command with a forward
 * sound, and its counter component shows the localized "Shop" text.
 */
namespace Fenremex.App.GoodieShop
{
    using Fenremex.App.AvatarShop.AvatarItemComponent;
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using Fenremex.Core.IOC.Builder;
    using Fenremex.Core.i18n;
    using SimpleJson;

    public class GoodieShopMissionPanel : MonoBehaviourV2
    {
        [Inject] Babel babel;
        [InjectComponent("text")]
        GenericCoinsCounter text;

        /// <summary>
        /// AfterAwake dereferences this public field, so it must be assigned before AfterAwake
        /// runs.
        /// </summary>
        public CommandButton button;

        #region implemented abstract members of MonoBehaviourV2

        protected override void AfterAwake()
        {
            button.command = SignalsGoodieShop.cmd_Start_GoodieShop_TileClicked;
            button.audioClipName = "sfx://button/forward";

            text.ApplyModel(babel.GetText("Shop"));
        }

        #endregion
    }
}
