/*
 * Defines the string names of the bus signals used by the goodie shop, the avatar shop and the
 * avatar change screen. Handlers subscribe to these exact values, so changing one string breaks
 * every sender and receiver that uses it. Names starting with cmd ask for an action, and names
 * starting with model announce data or a screen.
 */
using Fenremex.Core.Signal;
using UnityEngine;
using SimpleJson;
namespace Fenremex.App.GoodieShop
{
    public class SignalsGoodieShop 
    {
        #region Commands
		/// <summary>
		/// Sent by the shop tile button that GoodieShopMissionPanel sets up.
		/// </summary>
		public const string cmd_Start_GoodieShop_TileClicked = "cmd://goodie-shop/start-goodieshop-tile-clicked";
		public const string cmd_GoodieTile_SwitchClicked = "cmd://goodie-shop/goodie-tile/switch-clicked";
		public const string cmd_Avatar_Buy_Dialogue_Popup_Show = "cmd://goodie-shop/avatar/buy-dialogue/show";
		public const string cmd_Avatar_Buy_Dialogue_Popup_Close = "cmd://goodie-shop/avatar/buy-dialogue/close";
		public const string cmd_Avatar_Buy_Dialogue_Popup_Go_Profile_Click = "cmd://goodie-shop/avatar/buy-dialogue/go-profile/click";
		public const string cmd_Avatar_Buy_Dialogue_Popup_Buy_Click = "cmd://goodie-shop/avatar/buy-dialogue/buy/click";
		public const string cmd_Screen_Shop_Avatar_Bought = "cmd://goodie-shop/avatar/bought";
		public const string cmd_Avatar_Change_Avatar_Item_Click = "cmd://avatar-change/screen/avatar/click";
		/// <summary>
		/// Published with a List of AvatarItemModel built from the collected avatars.
		/// </summary>
		public const string model_Screen_Change_Avatars_Ready = "model://avatar-shop/screen/change-avatars/ready";
		/// <summary>
		/// Published with no payload; receivers read ShopManager.AvatarToCollectModel.
		/// </summary>
		public const string model_Screen_Shop_Avatars_Ready = "model://avatar-shop/screen/shop/avatars/ready";
		/// <summary>
		/// Carries a GoodieShopItemModel array; both ShopManager and the ux_GoodieGrid tester
		/// publish it, and GoodieGrid.ApplyModel receives it.
		/// </summary>
		public const string model_Screen_Shop_Goodies_Ready = "model://goodie-shop/screen/shop/goodies/ready";
		public const string cmd_TwoWayNav_Next = "cmd://two-way-nav/nav/next";
		public const string cmd_TwoWayNav_Prev = "cmd://two-way-nav/nav/prev";
		/// <summary>
		/// The data-reset commands go to the managers, which download a page of images and then
		/// send the matching UI-reset command to redraw it.
		/// </summary>
		public const string cmd_Avatar_Change_Grid_Content_Data_Reset = "cmd://avatar-change/grid/content/data/reset";
		public const string cmd_Avatar_Shop_Grid_Content_Data_Reset = "cmd://avatar-shop/grid/content/data/reset";
		public const string cmd_Goodie_Grid_Content_Data_Reset = "cmd://goodie-shop/grid/content/data/reset";
		public const string cmd_Avatar_Change_Grid_Content_UI_Reset = "cmd://avatar-change/grid/content/ui/reset";
		public const string cmd_Avatar_Shop_Grid_Content_UI_Reset = "cmd://avatar-shop/grid/content/ui/reset";
		public const string cmd_Goodie_Grid_Content_UI_Reset = "cmd://goodie-shop/grid/content/ui/reset";
		public const string cmd_Avatar_Grid_Show = "cmd://avatar-shop/grid/show";
		public const string cmd_Goodie_Grid_Show = "cmd://goodie-shop/grid/show";
		/// <summary>
		/// Carries the AvatarBuyConfirmationModel deserialized from the buy response.
		/// </summary>
		public const string cmd_Avatar_Buy_Dialogue_Popup_Buy_Confirmation = "cmd://goodie-shop/avatar/buy-dialogue/buy/confirmation";
		/// <summary>
		/// Carries the AvatarItemModel that was clicked.
		/// </summary>
		public const string cmd_Avatar_Change_Confirmation = "cmd://avatar-change/avatar/confirmation";
        /// <summary>
        /// Triggers ShopManager.PullData.
        /// </summary>
        public const string model_Shop_Show = "model://shop/show";
        public const string cmd_Shop_Leave = "cmd://shop/leave";
        /// <summary>
        /// Triggers a fresh collected-avatars request in AvatarChangeManager.
        /// </summary>
        public const string model_ChangeAvatar_Show = "model://change-avatar/show";
        public const string cmd_ChangeAvatar_Leave = "cmd://change-avatar/leave";
        #endregion
    }
}
