/*
 * UX test that feeds one AccountTile a hand-built user on AfterAwake. The model is set up for the
 * child branch, so the expired warning shows, the status is tinted and both action rows are
 * hidden.
 */
using Fenremex.Core.IOC;
using Fenremex.App.Login;
using Fenremex.App.User;
using Fenremex.App.IAP;

using UnityEngine;

namespace Fenremex.TDD.UX
{

	public class ux_ParentAccountTile : MonoBehaviourV2
	{

		//ux section
		public Sprite avatar;

		//Inject section
		[Inject]
		private ILoginManager loginManager = null;

		//UI controller section
		[InjectComponent("ParentAccountTile")]
		private AccountTile tile = null;		
		
		protected override void AfterAwake()
		{		
			ParentUser user = new ParentUser(); 
			user.avatar_url_sprite = avatar;
			user.display_name ="Anna";
			user.username ="Anna12345";
			var model = new AccountTileModel{ user= user, status ="Parent", action1Text="Log In to web", action1Url="cmd://ssss", action2Text="Log Out", action2Url="cmd://ddddd"};
			// isChild is set true even though the user is a ParentUser, so AccountTile takes its
			// child branch.
			model.isChild = true;
			model.isExpired = true;
			model.action2TextVisible = false;
			tile.ApplyModel(model);
		}
	}
}
