/*
 * Drives the child profile screen on awake by publishing a ChildUser with fixed level, XP, coins,
 * name and avatar as the current user. Views listening for user changes then render from it.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine.UI;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.TDD;

namespace Fenremex.App.ProfileChild
{
	public class ux_ProfileChildScreen : MonoBehaviourV2 
	{
		public UserAvatarModelSet imagesSet;
        
		[InjectComponent("profileChildScreen")]
		private ProfileChildScreen profileChildScreen;

        
		protected override void AfterAwake()
		{
			var tmpChildUser = new ChildUser ();
			tmpChildUser.xp_level = 10;
			tmpChildUser.formatted_total_xp = "90";
			tmpChildUser.formatted_total_coins = "10";
			tmpChildUser.display_name = "Alex";

			// Takes the first avatar of the assigned set, so that set must hold at least one item.
			tmpChildUser.avatar_url_sprite = imagesSet.avatarItems [0].sprite;
			bus.Publish ("model://current/user/changed", tmpChildUser);
		}

	}
}
