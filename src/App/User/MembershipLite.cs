/*
 * Membership summary on a user; the JSON constructor deserializes into a temporary instance and
 * copies its four fields.
 */
using SimpleJson;

namespace Fenremex.App.User {
	public class MembershipLite
	{
		public bool is_auto_renew;
		public string name;
		public string status;
		public bool is_expired;

		public MembershipLite(){
		}

		public MembershipLite(JsonObject jsonObj)
		{
			MembershipLite o = SimpleJSON.DeserializeObject<MembershipLite>(jsonObj);
			this.is_auto_renew = o.is_auto_renew;
			this.name = o.name;
			this.status = o.status;
			this.is_expired = o.is_expired;
		}
	}

}
