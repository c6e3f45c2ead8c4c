// Stand-in server: the avatar shop (to collect, collected, buy, change) and the gift shop, with the child's coins checked and kept.
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Shop {

		public static void Register(GameServer server) {
			Store store = server.Store;
			server.Map("GET", "/api/v2/avatar-shop/tocollect", Access.User, call => call.Reply(new JsonObject {
				["type"] = "AvatarToCollect",
				["avatars"] = Avatars(store, call.User, false),
				["actions"] = new JsonObject { ["buy"] = new JsonObject { ["href"] = "/api/v2/avatar-shop/buy", ["parameters"] = new JsonObject() } }
			}));
			server.Map("GET", "/api/v2/avatar-shop/collected", Access.User, call => call.Reply(new JsonObject {
				["type"] = "AvatarCollected",
				["avatars"] = Avatars(store, call.User, true),
				["actions"] = new JsonObject { ["change"] = new JsonObject { ["href"] = "/api/v2/avatar-shop/change", ["parameters"] = new JsonObject() } }
			}));
			server.Map("POST", "/api/v2/avatar-shop/buy", Access.User, call => Buy(call, store));
			server.Map("POST", "/api/v2/avatar-shop/change", Access.User, call => Change(call, store));
			server.Map("GET", "/api/v2/gift-shop", Access.User, call => call.Reply(new JsonObject {
				["goodies"] = new JsonArray(store.Shop.goodies.Select(g => (JsonNode)Goodie(g, call.User)).ToArray())
			}));
		}

		static JsonArray Avatars(Store store, User user, bool owned) {
			JsonArray avatars = new JsonArray();
			foreach (Data.Avatar avatar in store.Shop.avatars.Where(a => user.avatars.Contains(a.id) == owned)) {
				string status = owned ? "collected" : user.Level < avatar.required_level ? "locked" : "available";
				avatars.Add(new JsonObject {
					["id"] = avatar.id,
					["image_url"] = avatar.image_url,
					["cost"] = avatar.cost,
					["formatted_cost"] = avatar.cost.ToString(),
					["required_level"] = avatar.required_level.ToString(),
					["status"] = status,
					["type"] = "AvatarItem"
				});
			}
			return avatars;
		}

		static void Buy(Call call, Store store) {
			User user = call.User;
			Data.Avatar avatar = store.Avatar(call.Required("avatar_preset_id"));
			if (avatar == null) throw new Refusal(404, "NotFound", "no avatar " + call.Field("avatar_preset_id"));
			if (user.avatars.Contains(avatar.id)) throw new Refusal(409, "AlreadyCollected", "avatar " + avatar.id + " is already collected");
			if (user.Level < avatar.required_level) throw new Refusal(403, "LevelTooLow", "avatar " + avatar.id + " needs level " + avatar.required_level);
			if (user.total_coins < avatar.cost) throw new Refusal(402, "NotEnoughCoins", "avatar " + avatar.id + " costs " + avatar.cost + " coins");
			user.total_coins -= avatar.cost;
			user.avatars.Add(avatar.id);
			call.Reply(new JsonObject {
				["success"] = true,
				["avatar_preset_id"] = int.Parse(avatar.id),
				["total_coins"] = user.total_coins.ToString(),
				["formatted_total_coins"] = user.total_coins.ToString(),
				["message"] = "Gekocht!",
				["bought_str"] = "Je hebt een nieuwe avatar.",
				["bought_url"] = avatar.image_url
			});
		}

		static void Change(Call call, Store store) {
			User user = call.User;
			string childId = call.Field("child_id");
			if (childId != null && childId != user.id) throw new Refusal(403, "NotYourAccount", "child_id does not match the signed-in user");
			string avatarId = call.Required("avatar_preset_id");
			if (!user.avatars.Contains(avatarId)) throw new Refusal(403, "NotCollected", "avatar " + avatarId + " is not collected");
			user.avatar_id = avatarId;
			call.Reply(new JsonObject { ["success"] = true, ["avatar_url"] = store.AvatarUrl(user) });
		}

		static JsonObject Goodie(Data.Goodie goodie, User user) {
			return new JsonObject {
				["id"] = goodie.id,
				["title"] = goodie.title,
				["description"] = goodie.description,
				["cost"] = goodie.cost,
				["formatted_cost"] = goodie.cost.ToString(),
				["can_order"] = user.total_coins >= goodie.cost,
				["cta_buy"] = goodie.cta_buy,
				["web_url"] = goodie.web_url,
				["image_url"] = goodie.image_url,
				["type"] = "Goodie"
			};
		}
	}
}
