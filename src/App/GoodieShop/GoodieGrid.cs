/*
 * Shows goodie shop items a page at a time through a list builder and sets up a two-way navigator
 * for paging. When the goodies-ready signal arrives, the array is stored, the first page is built
 * and the navigator is given the item count, the page size and the data-reset command to send.
 * ShopManager handles that command and later publishes the UI reset that comes back into
 * SetupListBuilder with the new page range. The items on screen are tracked so a change in user
 * data can refresh their buy state.
 */
namespace Fenremex.App.GoodieShop
{
	using System.Collections.Generic;
	using Fenremex.Core.IOC;
	using Fenremex.Core.IOC.Builder;
	using Fenremex.App.AvatarShop.TwoWayNavigatorComponent;
	using Fenremex.App.UI;
	using Fenremex.Core.ZeroQ;
    using Fenremex.App.User;
    public class GoodieGrid : MonoBehaviourV2
    {
        [InjectComponent("goodieListBuilder")]
        ListBuilder goodieListBuilder;


        [InjectComponent("twoWayNavigator")]
        TwoWayNavigator twoWayNavigator;

        /// <summary>
        /// Set only by ApplyModel; SetupListBuilder indexes into it, so a UI reset before the first
        /// ready signal would find it null.
        /// </summary>
        GoodieShopItemModel[] goodies;

        
        /// <summary>
        /// One goodie per page; the first page and the navigator both use this value, so they stay
        /// in step.
        /// </summary>
        int ItemsPerPage = 1;
		
        protected override void OnDisable()
        {
            // Removing the built items on disable means a later enable starts empty until the next
            // ready signal or UI reset.
            goodieListBuilder.RemoveAll();
            base.OnDisable();
        }
		
		[Subscribe(SignalsGoodieShop.model_Screen_Shop_Goodies_Ready)]
        public void ApplyModel(GoodieShopItemModel[] goodies)
        {
            this.goodies = goodies;

			SetupListBuilder(new GridResetModel()
				{
					IndexStart = 0,
					ItemsPerPage = ItemsPerPage,
			});

			SetupTwoWayNavigator();
        }
		
		/// <summary>
		/// Holds only the items of the current page, because it is cleared each time a page is
		/// built.
		/// </summary>
		List<GoodieShopItem> currentShownGoodies = new List<GoodieShopItem>();

		[Subscribe(SignalsGoodieShop.cmd_Goodie_Grid_Content_UI_Reset)]
		public void SetupListBuilder(GridResetModel model)
		{
			goodieListBuilder.RemoveAll();
			// Slots are resolved by offset from the page start; with IndexStart 4 and ItemsPerPage
			// 1, slot 0 receives goodies[4].
			goodieListBuilder.Ensure(model.ItemsPerPage);
			currentShownGoodies.Clear();

			for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
			{
				GoodieShopItem item = goodieListBuilder.Resolve<GoodieShopItem>(i - model.IndexStart);
				item.ApplyModel(goodies[i]);
				currentShownGoodies.Add(item); 
			}
		}
        [Subscribe("model://current/user/data/changed")]
        public void OnCurrentUserDataChanged(BaseUser user)
        {
            // A null user is ignored, so the shown items keep their previous buy state.
            if (user == null)
                return;
                currentShownGoodies.ForEach(g => g.RefreshItemBuyState(user));
        }

		void SetupTwoWayNavigator()
		{
			twoWayNavigator.ApplyModel(new TwoWayNavigatorModel()
				{
					ItemsCount = goodies.Length,
					ItemsPerPage = ItemsPerPage,
					CommandOnGridShouldUpdate = SignalsGoodieShop.cmd_Goodie_Grid_Content_Data_Reset,
			});
		}
		
    }
}
