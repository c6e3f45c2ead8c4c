/*
 * Test scene for the avatar change grid. Once the login manager is ready it logs in a fixed test
 * user. When the bus reports that the current user changed, it publishes the message that shows
 * the avatar-change view. Nothing is shown until a user is logged in.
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
using Fenremex.App.AvatarShop.AvatarItemComponent;

namespace Fenremex.App.AvatarShop.Example{
    public class ux_AvatarInventoryGrid : MonoBehaviourV2{
		[Inject]
		LoginManager loginManager;
		[InjectComponent("avatarGrid")] 
		AvatarChangeGrid avatarGrid;
		[Inject]
		AvatarChangeManager avatarChangeManager;

		#region LoginManager
		[Subscribe("model://login-manager/updated")]
		public void LoginManagerReady() {
			loginManager.LoginUser("demo-child", "<password>");
		}
		#endregion

		#region UserChanged
		[Subscribe("model://current/user/changed")]
		public void UserChanged() {
			bus.Publish ("model://change-avatar/show");
		}
		#endregion
    }
}
