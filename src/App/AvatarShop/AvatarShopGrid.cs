/*
 * Shows the avatars the child can still buy as a paged grid of four items, or a message when none
 * remain. On the ready command it switches the music and checks ShopManager's
 * AvatarToCollectModel. It then passes the count to the TwoWayNavigator, and page rebuilds read
 * that same list by index. A bought event removes the avatar from the list and reruns the whole
 * setup, which sends the navigator back to page 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.App.GoodieShop;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.TwoWayNavigatorComponent;
using Fenremex.App.AvatarShop.AvatarItemComponent;

namespace Fenremex.App.AvatarShop
{
    public class AvatarShopGrid : MonoBehaviourV2
    {
        [Inject] IConfiguration config;

        public ListBuilder avatarListBuilder;

        public GameObject goAvatarsGrid;
        public GameObject goNoAvatarsText;

        public GridLayoutGroup grid;

		[InjectComponent("twoWayNavigator")]
		TwoWayNavigator twoWayNavigator;

        [InjectComponent("txtShopohalic")]
        Text txtShopohalic;

        [Inject] Babel babel;

        [Inject] ShopManager shopManager;

        int ItemsPerPage = 4;
        
        protected override void AfterAwake()
        {
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            this.avatarListBuilder.RemoveAll();
        }

        [ZeroQ.Subscribe("model://avatar-shop/screen/shop/avatars/ready")]
        public void ApplyModel()
        {
            // The music switch is requested every time ApplyModel runs, including after each
            // purchase.
            bus.Publish(
                "cmd://music/switch",
                new AudioSwitchModel()
                {
                    nextClipName = "sfx://music/bossanova",
                    currentClipName = "sfx://music/menu",
                    time = 4.0f
                }
            );

            // Checks the raw array rather than avatarsList, because the avatarsList getter cannot
            // convert a null array.
            bool isNoAvatars = (shopManager.AvatarToCollectModel.avatars == null ||
                                shopManager.AvatarToCollectModel.avatars.Length==0);           

            SetNoAvatarsGoStatus(isNoAvatars);

            if (isNoAvatars)
            {
                txtShopohalic.text =
                    babel.GetText("You've bought all avatars! You're a Shopaholic!");
                txtShopohalic.alignment = TextAnchor.MiddleCenter;
            }
            else
            {
                PrepareGrid();
            }
        }

        void SetNoAvatarsGoStatus(bool isNoAvatars)
        {
            goNoAvatarsText.SetActive(isNoAvatars);
            goAvatarsGrid.SetActive(!isNoAvatars);
        }

        void PrepareGrid()
        {
            SetupTwoWayNavigator();
        }

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/bought")]
        public void OnAvatarBought(AvatarItemModel model)
        {
            RemoveFromAvatarsList(model);
            ApplyModel();
        }

        void RemoveFromAvatarsList(AvatarItemModel model)
        {
            // avatarsList returns a new List copied from the array, so the removal only takes
            // effect once the list is assigned back, which rebuilds the array. Remove matches by
            // reference because AvatarItemModel does not override Equals. A model that is not
            // found leaves the list unchanged.
            List<AvatarItemModel> avatars = shopManager.AvatarToCollectModel.avatarsList;
            avatars.Remove(model);
            shopManager.AvatarToCollectModel.avatarsList = avatars;
        }        

        [ZeroQ.Subscribe("cmd://avatar-shop/grid/content/ui/reset")]
        public void SetupListBuilder(GridResetModel model)
        {
            avatarListBuilder.RemoveAll();
            avatarListBuilder.Ensure(model.ItemsPerPage);

            // Each pass copies the array again through avatarsList, but the elements are the same
            // model instances, so the flags set here stay on them. With 10 avatars, IndexStart 8
            // and ItemsPerPage 2, slots 0 and 1 get avatars 8 and 9.
            for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
            {
                AvatarItem item = avatarListBuilder.Resolve<AvatarItem>(i - model.IndexStart);

                AvatarItemModel model1 = shopManager.AvatarToCollectModel.avatarsList[i];
                model1.IsClickable = true;
                // Each tile carries the show-buy-dialog command with its model as source. HasCoins
                // is left as it is, so prices show by default.
                model1.ButtonModel = new ButtonModel()
                {
                    command = "cmd://goodie-shop/avatar/buy-dialogue/show",
                    source = model1
                };

                item.ApplyModel(model1);
            }
        }

        void SetupTwoWayNavigator()
        {
            twoWayNavigator.ApplyModel(
                new TwoWayNavigatorModel()
                {
                    ItemsCount = shopManager.AvatarToCollectModel.avatarsList.Count,
                    ItemsPerPage = this.ItemsPerPage,
                    CommandOnGridShouldUpdate = "cmd://avatar-shop/grid/content/data/reset",
                }
            );
        }
    }
}
