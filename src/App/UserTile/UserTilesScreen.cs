using System.Collections.Generic;

using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.App.Login;
using Fenremex.App.UI;
using Fenremex.App.User;

namespace Fenremex.App.UserTile
{
	/// <summary>
	/// Lists the saved users of the current locale, one tile each, with a button that logs in
	/// another user. Removing the last saved user swaps the tiles for the landing page.
	/// </summary>
	public class UserTilesScreen : MonoBehaviourV2
	{
		[Inject]
		private ILoginManager loginManager;

		[Inject]
		private Babel babel;

		[InjectComponent("UserTiles")]
		private ListBuilder userTilesBuilder;

		[InjectComponent("NewLoginButton")]
		private ActionButton newLoginButton;

		/// <summary>
		/// A screen hidden by a transition is shown again when the workflow restarts, so the list is
		/// read each time it is shown.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			ApplyModel(loginManager.GetUsersByCurrentLocale());
		}

		private void ApplyModel(List<BaseUser> users)
		{
			userTilesBuilder.Ensure(users.Count);
			for (int i = 0; i < users.Count; i++)
			{
				userTilesBuilder.Resolve<UserTile>(i).ApplyModel(users[i]);
			}
			newLoginButton.ApplyModel(new ButtonModel
			{
				command = "cmd://user-tiles/new-login",
				text = babel.GetText("Login")
			});
		}

		[Subscribe("cmd://user-tiles/user/delete")]
		public void WhenUserDelete(BaseUser user)
		{
			List<BaseUser> users = loginManager.DeleteUser(user);
			if (users.Count == 0)
			{
				bus.Publish("cmd://user-tiles/all-users-deleted");
			}
			else
			{
				ApplyModel(users);
			}
		}
	}
}
