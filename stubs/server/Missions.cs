// Stand-in server: playing a mission (start, answer_question) and the lane-chooser coins (collect-bonus).
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Missions {
		public const int MaxLaneChooserCoins = 20;

		public static void Register(GameServer server) {
			Store store = server.Store;
			string mission = Content.Root + "/([^/]+)/([^/]+)/([^/]+)/([^/]+)";
			server.Map("POST", mission + "/start", Access.User, call => Start(call, store));
			server.Map("POST", mission + "/answer", Access.User, call => Answer(call, store));
			server.Map("POST", "/api/v1/game/collect-bonus", Access.User, call => CollectBonus(call, store));
		}

		static void Start(Call call, Store store) {
			Data.Mission mission = Content.FindMission(store, call);
			if (mission.locked) throw new Refusal(403, "MissionLocked", mission.title + " is locked");
			string href = Content.MissionHref(store, mission.id);
			Session session = Session.Start(store, call.User, mission.id, mission, href + "/answer");
			call.Reply(session.Progress(store, new JsonArray()));
		}

		static void Answer(Call call, Store store) {
			Data.Mission mission = Content.FindMission(store, call);
			Session session = Session.Find(store, call.User, mission.id);
			if (session == null) throw new Refusal(409, "NoSession", mission.title + " was not started");
			call.Reply(session.Answer(call, store));
		}

		static void CollectBonus(Call call, Store store) {
			string token = call.Required("token");
			Session session = store.Sessions.Values.FirstOrDefault(s => s.user == call.User && s.laneChooserToken == token);
			if (session == null || session.laneChooserTokenUsed) throw new Refusal(400, "InvalidToken", "unknown or used lane chooser token");
			int coins;
			if (!int.TryParse(call.Required("earned_coins"), out coins) || coins < 0 || coins > MaxLaneChooserCoins) {
				throw new Refusal(400, "InvalidCoins", "earned_coins must be 0.." + MaxLaneChooserCoins);
			}
			session.laneChooserTokenUsed = true;
			call.User.total_coins += coins;
			call.Reply(new JsonObject { ["success"] = true, ["xp_and_coins"] = Session.XpAndCoins(call.User) });
		}
	}
}
