// Stand-in server: the parent side: parent home, weekly child reports, sign-up, child registration and renewal with a store receipt, store products.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Parent {

		public static void Register(GameServer server) {
			Store store = server.Store;
			server.Map("GET", "/api/v2/parent/children/([^/]+)/report", Access.User, call => Report(call, store));
			server.Map("POST", "/api/v2/parent/register", Access.Client, call => RegisterParent(call, store));
			server.Map("POST", "/api/v2/parent/child/register", Access.Client, call => RegisterChild(call, store));
			server.Map("POST", "/api/v1/parent/child/renew", Access.Client, call => RenewChild(call, store));
			server.Map("GET", "/api/v1/play-store-shop-release1", Access.Client, call => call.Reply(new JsonObject {
				["grades"] = store.Grades.DeepClone(),
				["products"] = new JsonArray(store.Products.Select(p => (JsonNode)new JsonObject {
					["name"] = p.name,
					["product_id"] = p.product_id,
					["duration_text"] = p.duration_text,
					["is_auto_renew"] = p.is_auto_renew,
					["status_text"] = p.status_text,
					["store_name"] = p.store_name,
					["subscription_type"] = p.subscription_type
				}).ToArray())
			}));
		}

		public static void Home(Call call, Store store) {
			JsonArray children = new JsonArray();
			foreach (User child in call.User.children.Select(store.UserById)) {
				int practised = Practice(child, 0).Count;
				children.Add(new JsonObject {
					["avatar_url"] = store.AvatarUrl(child),
					["display_name"] = child.display_name,
					["report_message"] = child.display_name + " oefende deze week " + practised + " opgaven.",
					["href"] = "/api/v2/parent/children/" + child.id + "/report",
					["href_type"] = "ChildReport",
					["type"] = "ChildReportItem"
				});
			}
			call.Reply(new JsonObject { ["splash_battle_enabled"] = true, ["children"] = children });
		}

		static List<User.Practice> Practice(User child, int weeksAgo) {
			DateTime today = DateTime.UtcNow.Date;
			DateTime start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7) - 7 * weeksAgo);
			return child.practice.Where(p => p.at >= start && p.at < start.AddDays(7)).ToList();
		}

		static void Report(Call call, Store store) {
			User child = store.UserById(call.Group(1));
			if (child == null || !call.User.children.Contains(child.id)) throw new Refusal(403, "NotYourChild", "no report for child " + call.Group(1));
			int week;
			int.TryParse(call.Field("week"), out week);
			week = Math.Max(0, week);
			string href = "/api/v2/parent/children/" + child.id + "/report?week=";
			JsonArray subjects = new JsonArray();
			foreach (IGrouping<string, User.Practice> group in Practice(child, week).GroupBy(p => p.subject)) {
				Data.Subject subject = store.Content.subjects.First(s => s.slug == group.Key);
				subjects.Add(new JsonObject {
					["subject_name"] = subject.title,
					["education_class_name"] = Auth.GradeName(store, child.grade_id),
					["icon_url"] = subject.image_url,
					["items_practiced_value"] = group.Count(),
					["minutes_played_value"] = (int)Math.Ceiling(group.Sum(p => p.answer_time_in_ms) / 60000.0),
					["percentage_correct_value"] = group.Count(p => p.is_correct) * 100 / group.Count(),
					["type"] = "SubjectReport"
				});
			}
			DateTime today = DateTime.UtcNow.Date;
			DateTime start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7) - 7 * week);
			call.Reply(new JsonObject {
				["subjects"] = subjects,
				["actions"] = new JsonObject {
					["previous_week_details"] = Link(href + (week + 1)),
					["next_week_details"] = Link(week > 0 ? href + (week - 1) : string.Empty),
					["goal_on_web_link"] = Link("/web/goals")
				},
				["messages"] = new JsonObject {
					["date_range"] = start.ToString("d MMM") + " - " + start.AddDays(6).ToString("d MMM"),
					["week_title"] = week == 0 ? "Deze week" : week == 1 ? "Vorige week" : week + " weken geleden"
				}
			});
		}

		static JsonObject Link(string href) {
			return new JsonObject { ["http_method"] = "GET", ["href"] = href };
		}

		static void RegisterParent(Call call, Store store) {
			string fullname = (call.Field("fullname") ?? string.Empty).Trim();
			string email = (call.Field("email_address") ?? string.Empty).Trim();
			string password = call.Field("password") ?? string.Empty;
			JsonObject errors = new JsonObject();
			if (fullname.Length == 0) errors["fullname"] = new JsonArray("Vul je naam in.");
			if (!email.Contains("@")) errors["email_address"] = new JsonArray("Vul een geldig e-mailadres in.");
			else if (store.UserByLogin(email) != null) errors["email_address"] = new JsonArray("Dit e-mailadres is al in gebruik.");
			if (password.Length < 6) errors["password"] = new JsonArray("Het wachtwoord moet minstens 6 tekens hebben.");
			if (errors.Count > 0) throw new Refusal(400, new JsonObject { ["form_errors"] = errors });
			User parent = new User {
				id = store.NewId(),
				username = email,
				email = email,
				password = password,
				user_type = "parent",
				user_subtype = "parent",
				display_name = fullname,
				avatar_id = store.Shop.avatars[0].id
			};
			store.Users.Add(parent);
			call.Reply(new JsonObject { ["user"] = Auth.UserJson(parent, store), ["token"] = store.IssueToken(parent).ToJson() });
		}

		static void RegisterChild(Call call, Store store) {
			User parent = store.UserById(call.Field("parent_id"));
			List<string> errors = new List<string>();
			if (parent == null || !parent.IsParent) errors.Add("Onbekende ouder.");
			string fullname = (call.Field("fullname") ?? string.Empty).Trim();
			if (fullname.Length == 0) errors.Add("Vul de naam van je kind in.");
			int gradeId;
			if (!int.TryParse(call.Field("grade_id"), out gradeId) || Auth.GradeName(store, gradeId) == string.Empty) errors.Add("Onbekende groep.");
			Data.Product product = CheckPurchase(call, store, errors);
			if (errors.Count > 0) throw DomainErrors(errors);
			store.Transactions.Add(call.Field("transaction_id"));

			User child = new User {
				id = store.NewId(),
				password = Guid.NewGuid().ToString("N").Substring(0, 8),
				user_type = "child",
				user_subtype = "student",
				display_name = fullname,
				grade_id = gradeId,
				avatar_id = store.Shop.avatars[0].id,
				parent_id = parent.id,
				membership = new User.Membership { name = product.name, status = "active", is_auto_renew = product.is_auto_renew, expires_at = DateTime.UtcNow.AddDays(product.duration_days) }
			};
			child.username = new string(fullname.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray()) + child.id;
			child.avatars.Add(child.avatar_id);
			store.Users.Add(child);
			parent.children.Add(child.id);
			call.Reply(new JsonObject {
				["child"] = new JsonObject { ["user"] = Auth.UserJson(child, store), ["token"] = store.IssueToken(child).ToJson(), ["membership"] = Auth.MembershipJson(child) },
				["parent"] = new JsonObject { ["user"] = Auth.Me(parent, store), ["token"] = store.IssueToken(parent).ToJson() }
			});
		}

		static void RenewChild(Call call, Store store) {
			User parent = store.UserById(call.Field("parent_id"));
			User child = store.UserById(call.Field("child_id"));
			List<string> errors = new List<string>();
			if (parent == null || child == null || !parent.children.Contains(child.id)) errors.Add("Dit kind hoort niet bij deze ouder.");
			Data.Product product = CheckPurchase(call, store, errors);
			if (errors.Count > 0) throw DomainErrors(errors);
			store.Transactions.Add(call.Field("transaction_id"));

			DateTime from = child.membership == null || child.membership.IsExpired ? DateTime.UtcNow : child.membership.expires_at;
			child.membership = new User.Membership { name = product.name, status = "active", is_auto_renew = product.is_auto_renew, expires_at = from.AddDays(product.duration_days) };
			call.Reply(new JsonObject {
				["user"] = Auth.UserJson(child, store),
				["token"] = store.IssueToken(child).ToJson(),
				["membership"] = Auth.MembershipJson(child)
			});
		}

		static Data.Product CheckPurchase(Call call, Store store, List<string> errors) {
			Data.Product product = store.Products.FirstOrDefault(p => p.name == call.Field("subscription"));
			if (product == null) errors.Add("Onbekend abonnement.");
			string transaction = call.Field("transaction_id");
			if (string.IsNullOrEmpty(transaction) || string.IsNullOrEmpty(call.Field("receipt"))) errors.Add("De aankoop heeft geen geldig bewijs.");
			else if (store.Transactions.Contains(transaction)) errors.Add("Deze aankoop is al gebruikt.");
			return product;
		}

		static Refusal DomainErrors(List<string> errors) {
			return new Refusal(400, new JsonObject { ["domain_errors"] = new JsonArray(errors.Select(e => (JsonNode)e).ToArray()) });
		}
	}
}
