// Stand-in server: login (OAuth2 token grants), the signed-in user (/v2/me), the welcome data (/init), the child's profile and push registration.
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Auth {

		public static void Register(GameServer server) {
			Store store = server.Store;
			server.Map("POST", "/auth/oauth2/token", Access.Open, call => Token(call, store));
			server.Map("GET", "/api/v[12]/me", Access.UserEvenClosed, call => call.Reply(Me(call.User, store)));
			server.Map("GET", "/api/init", Access.Open, call => call.Reply(store.Init.DeepClone()));
			server.Map("GET", "/api/v1/profile", Access.User, call => call.Reply(Profile(call.User, store)));
			server.Map("POST", "/api/v1/profile", Access.User, call => SetProfile(call, store));
			server.Map("POST", "/api/v1/push/register", Access.UserEvenClosed, call => {
				call.User.push_token = call.Required("device_token");
				call.Reply(new JsonObject { ["success"] = true });
			});
			server.Map("POST", "/api/v1/push/deregister", Access.UserEvenClosed, call => {
				call.User.push_token = null;
				call.Reply(new JsonObject { ["success"] = true });
			});
		}

		static void Token(Call call, Store store) {
			string clientId = call.Field("client_id");
			if (clientId == null) {
				call.CheckAccess(Access.Client);
			} else if (clientId != Store.ClientId || call.Field("client_secret") != Store.ClientSecret) {
				throw Refusal.OAuth(401, "invalid_client", "client credentials wrong");
			}
			string grant = call.Field("grant_type");
			Store.Token token;
			if (grant == "password") {
				User user = store.UserByLogin(call.Field("username"));
				if (user == null || user.password != call.Field("password")) throw Refusal.OAuth(400, "invalid_grant", "Invalid username and password combination");
				token = store.IssueToken(user);
			} else if (grant == "refresh_token") {
				token = store.Refresh(call.Field("refresh_token"));
				if (token == null) throw Refusal.OAuth(401, "access_denied", "The refresh token is no longer valid");
			} else if (grant == "client_credentials") {
				token = store.IssueToken(NewGuest(store));
			} else {
				throw Refusal.OAuth(400, "unsupported_grant_type", "grant_type " + grant + " is not supported");
			}
			call.Reply(token.ToJson());
		}

		static User NewGuest(Store store) {
			User guest = new User {
				id = store.NewId(),
				user_type = "child",
				user_subtype = "guest",
				display_name = "Gast",
				grade_id = (int)store.Grades[0]["id"],
				avatar_id = store.Shop.avatars[0].id,
				is_guest = true,
				membership = new User.Membership { name = "Gast", status = "trial", expires_at = System.DateTime.UtcNow.AddYears(1) }
			};
			guest.username = "guest-" + guest.id;
			guest.avatars.Add(guest.avatar_id);
			store.Users.Add(guest);
			return guest;
		}

		public static JsonObject Me(User user, Store store) {
			JsonObject me = UserJson(user, store);
			if (!user.IsParent) return me;
			me["signin_url"] = "/web/signin";
			JsonArray children = new JsonArray();
			foreach (string childId in user.children) {
				User child = store.UserById(childId);
				children.Add(new JsonObject {
					["user"] = UserJson(child, store),
					["token"] = store.IssueToken(child).ToJson(),
					["membership"] = MembershipJson(child),
					["is_own_child"] = child.parent_id == user.id
				});
			}
			me["children"] = children;
			return me;
		}

		public static JsonObject UserJson(User user, Store store) {
			int xpInLevel = user.total_xp % User.XpPerLevel;
			float ratio = xpInLevel / (float)User.XpPerLevel;
			JsonObject json = new JsonObject {
				["id"] = user.id,
				["username"] = user.username,
				["display_name"] = user.display_name,
				["user_type"] = user.user_type,
				["user_subtype"] = user.user_subtype,
				["avatar_url"] = store.AvatarUrl(user),
				["grade"] = GradeName(store, user.grade_id),
				["grade_id"] = user.grade_id,
				["can_play"] = !user.school_closed,
				["total_coins"] = user.total_coins,
				["formatted_total_coins"] = user.total_coins.ToString(),
				["total_xp"] = user.total_xp,
				["formatted_total_xp"] = user.total_xp.ToString(),
				["xp_level"] = user.Level,
				["xp_to_next_level"] = User.XpPerLevel - xpInLevel,
				["percentage_ratio_to_next_level"] = ratio,
				["percentage_to_next_level"] = ratio * 100
			};
			if (user.parent_id != null) json["parent_id"] = user.parent_id;
			if (user.membership != null) json["membership"] = MembershipJson(user);
			return json;
		}

		public static JsonObject MembershipJson(User user) {
			if (user.membership == null) return null;
			return new JsonObject {
				["name"] = user.membership.name,
				["status"] = user.membership.IsExpired ? "expired" : user.membership.status,
				["is_auto_renew"] = user.membership.is_auto_renew,
				["is_expired"] = user.membership.IsExpired
			};
		}

		public static string GradeName(Store store, int gradeId) {
			JsonNode grade = store.Grades.FirstOrDefault(g => (int)g["id"] == gradeId);
			return grade == null ? string.Empty : (string)grade["grade"];
		}

		static JsonObject Profile(User user, Store store) {
			return new JsonObject {
				["actions"] = new JsonObject { ["set_profile"] = new JsonObject { ["href"] = "/api/v1/profile", ["parameters"] = new JsonObject() } },
				["profile"] = new JsonObject {
					["grade"] = GradeName(store, user.grade_id),
					["grade_id"] = user.grade_id,
					["grades"] = store.Grades.DeepClone()
				}
			};
		}

		static void SetProfile(Call call, Store store) {
			int gradeId;
			if (!int.TryParse(call.Required("grade"), out gradeId) || GradeName(store, gradeId) == string.Empty) {
				throw new Refusal(400, "UnknownGrade", "grade " + call.Field("grade") + " does not exist");
			}
			call.User.grade_id = gradeId;
			call.Reply(Profile(call.User, store));
		}
	}
}
