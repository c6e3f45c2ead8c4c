/*
 * Child account that adds its parent's id and an own-child flag to the shared user, and carries
 * the parent id to and from the stored row.
 */
using System;
using SimpleJson;
using Fenremex.Core.Network;

namespace Fenremex.App.User
{

	[Serializable]
	public class ChildUser : BaseUser
	{
		public string parent_id;
		public bool is_own_child;

		protected override void AssignFrom(UserLite userLite)
		{
			base.AssignFrom (userLite);
			parent_id = userLite.parent_user_id;
		}

        public override void CopySelf(BaseUser source)
        {
            base.CopySelf(source);
            ChildUser additional = source as ChildUser;

            this.parent_id = additional.parent_id;
            this.is_own_child = additional.is_own_child;
        }

		public override UserLite GetUserLite()
		{
			UserLite userLite = base.GetUserLite ();
			// Replaces the empty parent id that the base sets when it first builds the row.
			userLite.parent_user_id = parent_id;
			return userLite;
		}
	}

}
