using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App.User;

using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UserTile
{
	/// <summary>
	/// Tile for one saved user on the user tiles screen: avatar and name, and a warning when the
	/// stored login was refused. Tapping it asks to log that user in.
	/// </summary>
	public class UserTile : MonoBehaviourV2
	{
		[InjectComponent("Avatar")]
		private UserAvatar avatar;

		[InjectComponent("Name")]
		private Text displayName;

		/// <summary>
		/// Shown while the user carries a 401 error from its last refresh; such a user is sent to
		/// the password screen instead of being logged in.
		/// </summary>
		public GameObject errorWarning;

		private BaseUser user;

		public void ApplyModel(BaseUser user)
		{
			this.user = user;

			if (user.avatar_url_sprite != null)
				avatar.ApplyModel(user.avatar_url_sprite);
			displayName.text = user.display_name;
			errorWarning.SetActive(!string.IsNullOrEmpty(user.http401_error_code));
		}

		/// <summary>
		/// Wired to the tile's button.
		/// </summary>
		public void WhenClicked()
		{
			bus.Publish("cmd://user-tiles/user/login", user);
		}

		/// <summary>
		/// Wired to the tile's remove button.
		/// </summary>
		public void WhenRemoveClicked()
		{
			bus.Publish("cmd://user-tiles/user/delete", user);
		}
	}
}
