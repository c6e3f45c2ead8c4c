/*
 * Shows the child's avatar collection as a paged grid of six clickable items. ApplyModel stores
 * the list and passes its count to the TwoWayNavigator, which starts at page 0. SetupListBuilder
 * fills one page of items from a GridResetModel. The list must be set by ApplyModel before any
 * page is built.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.TwoWayNavigatorComponent;
using Fenremex.App.UI;
using Fenremex.App.AvatarShop.AvatarItemComponent;

namespace Fenremex.App.AvatarShop
{
    public class AvatarChangeGrid : MonoBehaviourV2
    {
        [Inject] IConfiguration config;

        public ListBuilder avatarListBuilder;

        public GridLayoutGroup grid;

		[InjectComponent("twoWayNavigator")]
		TwoWayNavigator twoWayNavigator;

        List<AvatarItemModel> avatars;
        int ItemsPerPage = 6;
        
        protected override void AfterAwake()
        {
        }

        /// <summary>
        /// Clearing the built items on disable means each re-enable starts from an empty grid until
        /// a page is rebuilt.
        /// </summary>
        protected override void OnDisable()
        {
            this.avatarListBuilder.RemoveAll();
            base.OnDisable();
        }

        [ZeroQ.Subscribe("model://avatar-shop/screen/change-avatars/ready")]
        public void ApplyModel(List<AvatarItemModel> avatars)
        {
            this.avatars = avatars;
            SetupTwoWayNavigator();
        }

        [ZeroQ.Subscribe("cmd://avatar-change/grid/content/ui/reset")]
        public void SetupListBuilder(GridResetModel model)
        {
            avatarListBuilder.RemoveAll();
            avatarListBuilder.Ensure(model.ItemsPerPage);

            // Indexes run from IndexStart for ItemsPerPage items. For example, IndexStart 6 with
            // ItemsPerPage 2 fills slots 0 and 1 with avatars 6 and 7. The range must lie inside
            // the list.
            for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
            {
                AvatarItem item = avatarListBuilder.Resolve<AvatarItem>(i - model.IndexStart);

                AvatarItemModel model1 = avatars[i];
                // Owned avatars show no price and stay clickable, and each button carries its own
                // model as the click command's source.
                model1.HasCoins = false;
                model1.IsClickable = true;
                model1.ButtonModel = new ButtonModel()
                {
                    command = "cmd://avatar-change/screen/avatar/click",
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
                    ItemsCount = this.avatars.Count,
                    ItemsPerPage = this.ItemsPerPage,
                    CommandOnGridShouldUpdate = "cmd://avatar-change/grid/content/data/reset",
                }
            );
        }
    }
}
