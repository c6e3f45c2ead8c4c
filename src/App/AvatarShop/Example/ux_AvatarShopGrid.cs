/*
 * Test scene for the avatar shop grid. It logs in a fixed test user once the login manager is
 * ready. Then, in reaction to the current-user-changed message, it publishes the shop show
 * message, so the grid is only asked to appear after a user exists.
 */
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.GoodieShop;
using Fenremex.App.Login;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Serializing;
using UnityEngine;
using Fenremex.Core.Audio;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.AvatarShop.Example{
    public class ux_AvatarShopGrid : MonoBehaviourV2{
		[InjectComponent("avatarGrid")] 
		AvatarShopGrid  avatarGrid;
		[Inject]
		ShopManager shopManager;
		[Inject]
		LoginManager loginManager;
		#region LoginManager
		[Subscribe("model://login-manager/updated")]
		public void LoginManagerReady() {
			loginManager.LoginUser("demo-child", "<password>");
		}
		#endregion
		#region UserChanged
		[Subscribe("model://current/user/changed")]
		public void UserChanged() {
			// Runs on every user change, so a later login publishes the show message again.
			bus.Publish ("model://shop/show");
		}
		#endregion

    }
}
