/*
 * Component test for UserTile. Each JSON test case is deserialized to UserLite and converted to
 * BaseUser. It is then given the first avatar sprite from the inspector set and the test's
 * http401_error_code, and applied to the UserTile under the injected transform.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Binder;
using Fenremex.App.UI;
using Fenremex.App.UserTile;
using Fenremex.App.User;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
using Fenremex.Core;

namespace Fenremex.TDD.UX
{
	public class ux_UserTile : 
        ComponentTester<SimpleJson.JsonObject>
    {
		protected override string TestCaseURL {
			get {
				return "/components/users-lite";
			}
		}

		[InjectComponent ("UserTile")]
		Transform _item1;

		public UserAvatarModelSet avatars;

		private void ApplyModel (SimpleJson.JsonObject model){
            var lite = SimpleJson.SimpleJSON.DeserializeObject<UserLite>(model);
            var userLite = BaseUser.DeserializeFromUserLite(lite);
			// The avatars set must hold at least one item.
			userLite.avatar_url_sprite = avatars.avatarItems[0].sprite;
            userLite.http401_error_code = (string)model["http401_error_code"];
			_item1.GetComponentInChildren<UserTile> ().ApplyModel(userLite);
        }
	}
}
