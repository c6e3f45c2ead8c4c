/*
 * Test scene for the change-avatar screen. It logs in a fixed test user when the login manager is
 * ready, and when the current user changes it asks for the avatar-change view to be shown.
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
    public class ux_ChangeAvatarScreen : MonoBehaviourV2 {
		[Inject]
		LoginManager loginManager;
		[InjectComponent("changeAvatarScreen")]
		ChangeAvatarScreen changeAvatarScreen;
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
			// Unlike the inventory grid test, this uses DelayedPublish instead of Publish for the
			// same show message.
			bus.DelayedPublish ("model://change-avatar/show");
		}
		#endregion

    }
}
