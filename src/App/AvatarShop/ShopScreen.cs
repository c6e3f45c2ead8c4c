/*
 * Runs the shop screen with a Goodies tab and an Avatars tab in one toggle group, a coin counter
 * and the avatar buy dialog. Each enable opens on the avatar grid, refreshes the coin count from
 * the logged-in child and hides the dialog. A buy confirmation writes the new coin totals onto the
 * logged-in child, and any user-data change redraws the counter.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.App.GoodieShop;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.App.AvatarShop.TwoWayNavigatorComponent;
using System;

namespace Fenremex.App.AvatarShop
{
    public class ShopScreen : MonoBehaviourV2
    {
        [Inject] Babel babel;

        [InjectComponent("txtHeaderTitle")]
        Text txtHeaderTitle;

        [InjectComponent("tabGoodies")]
        TabHeader tabGoodies;

        [InjectComponent("tabAvatars")]
        TabHeader tabAvatars;

        [InjectComponent("btnBack")]
        CommandButton btnBack;

        [InjectComponent("coinsCounter")]
        GenericCoinsCounter coinsCounter;

		[InjectComponent("avatarGrid")]
        AvatarShopGrid avatarGrid;

		[InjectComponent("goodieGrid")]
        GoodieGrid goodieGrid;

        [InjectComponent("buyDialoguePopup")]
        AvatarBuyDialoguePopup buyDialoguePopup;

        public ToggleGroup toggleGroup;

        [Inject] ShopManager shopManager;


        protected override void OnEnable()
        {
            txtHeaderTitle.text = babel.GetText("Shop");

            tabGoodies.ApplyModel(new TabHeaderModel()
			{
				txt = babel.GetText("Goodies"),
                cmd = "cmd://goodie-shop/grid/show",
                toggleGroup = toggleGroup
			});

            tabAvatars.ApplyModel(new TabHeaderModel()
			{
                txt = babel.GetText("Avatars"),
                cmd = "cmd://avatar-shop/grid/show",
                toggleGroup = toggleGroup
			});

            // Turning the avatar tab on may publish its show command. SetGridsEnabled is also
            // called directly, so the avatar grid shows even when no change event fires.
            tabAvatars.toggle.isOn = true;
            tabGoodies.toggle.isOn = false;
            SetGridsEnabled(true, false);

            coinsCounter.ApplyModel(shopManager.LoggedInChild.formatted_total_coins);

            buyDialoguePopup.SetActiveSelf(false);

            btnBack.command = "cmd://shop/leave";

            base.OnEnable();
        }

        protected override void OnDisable()
        {
            SetGridsEnabled(false, false);
            base.OnDisable();
        }

		[ZeroQ.Subscribe("cmd://goodie-shop/grid/show")]
        public void ShowGoodieGrid()
        {
            SetGridsEnabled(false, true);
        }

        [ZeroQ.Subscribe("cmd://avatar-shop/grid/show")]
        public void ShowAvatarGrid()
        {
            SetGridsEnabled(true, false);
        }

        /// <summary>
        /// Grids are switched through their parent objects. Deactivating a parent runs the
        /// OnDisable of the grid inside it, which clears its built items.
        /// </summary>
        void SetGridsEnabled(bool isAvatarGridEnabled, bool isGoodieGridEnabled)
        {
            avatarGrid.transform.parent.gameObject.SetActive(isAvatarGridEnabled);
            goodieGrid.transform.parent.gameObject.SetActive(isGoodieGridEnabled);
        }

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/buy-dialogue/buy/confirmation")]
        public void OnBuyConfirmationClick(AvatarBuyConfirmationModel model)
        {
            // total_coins arrives as a string, and Int32.Parse throws on text that is not a plain
            // integer, which leaves the coins unchanged. This numeric total is what the buy dialog
            // compares against the cost.
            shopManager.LoggedInChild.total_coins = Int32.Parse(model.total_coins);
            shopManager.LoggedInChild.formatted_total_coins = model.formatted_total_coins;

            bus.Publish("model://current/user/data/change", shopManager.LoggedInChild);
        }

        [ZeroQ.Subscribe("model://current/user/data/changed")]
        public void OnCurrentUserDataChanged(Fenremex.App.User.BaseUser user)
        {
            // A null user is ignored, so the counter keeps its last value.
            if (user == null)
            {
                return;
            }

            coinsCounter.ApplyModel(user.formatted_total_coins);
        }
    }
}
