/*
 * Parent account model that adds a sign-in URL and a children list, which starts empty, and stores
 * no parent id in its row.
 */
using SimpleJson;
using System.Collections.Generic;
using Fenremex.Core.Network;

namespace Fenremex.App.User
{
	public class ParentUser : BaseUser
	{
		public string signin_url;

		private List<ChildUser> _children;
		public List<ChildUser> children { get { return _children; }}

		public ParentUser() {
			_children = new List<ChildUser>();
		}

		protected override void AssignFrom(UserLite userLite)
		{
			base.AssignFrom (userLite);
		}

        public override void CopySelf(BaseUser source) {
            base.CopySelf(source);

            // Only signin_url is copied beyond the base fields; children are left as they are.
            ParentUser additional = source as ParentUser;
            this.signin_url = additional.signin_url;
        }

		public override UserLite GetUserLite()
		{
			UserLite userLite = base.GetUserLite ();
			userLite.parent_user_id = string.Empty;

			return userLite;
		}

	}

}
