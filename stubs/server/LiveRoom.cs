// Stand-in server: one live-battle room as it runs (round, question, players and bots, jackpot) and the JSON the client reads of it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public sealed class LiveRoom {
		public const int PointsPerAnswer = 100;
		public const int FirstBonusPoints = 20;

		public Data.Room data;
		public Data.Mission mission;
		public int round = 1;
		public int questionIndex;
		public string subState = "initial";
		public int jackpot;
		public string winnerName = string.Empty;
		public List<Player> players = new List<Player>();

		public string NodeId { get { return "room-" + data.id; } }
		public string RoundId { get { return data.id + "-" + round; } }
		public string Href { get { return "/api/v2/game/live-battle/rooms/" + data.id; } }
		public bool MayJoin { get { return players.Count < data.max_players; } }
		public int YetToAnswer { get { return players.Count(p => p.answeredIndex != questionIndex); } }

		public LiveRoom(Data.Room data, Store store) {
			this.data = data;
			mission = store.Missions[data.mission];
			foreach (Data.Bot bot in store.Battles.bots) {
				players.Add(new Player { id = bot.id, display_name = bot.display_name, avatar_url = bot.avatar_url, is_bot = true });
			}
		}

		public Player PlayerOf(User user) {
			return players.FirstOrDefault(p => p.user == user);
		}

		public JsonObject Item() {
			JsonObject item = State();
			item["image_url"] = data.image_url;
			item["may_join"] = MayJoin;
			item["actions"] = new JsonObject { ["join"] = new JsonObject { ["href"] = Href + "/join", ["parameters"] = new JsonObject { ["room_id"] = data.id } } };
			return item;
		}

		public JsonObject State() {
			return new JsonObject {
				["id"] = data.id,
				["players_count"] = players.Count,
				["coins"] = jackpot,
				["current_question_index"] = questionIndex,
				["total_questions"] = mission.questions.Count,
				["sub_state"] = subState,
				["yet_to_answer_players_count"] = YetToAnswer,
				["winner_name"] = winnerName,
				["subject_code"] = data.subject_code
			};
		}

		public JsonObject Room() {
			JsonObject room = State();
			room["type"] = "LiveBattleRoom";
			room["node_id"] = NodeId;
			room["mission_url"] = Href + "/rounds/" + round + "/mission";
			room["current_round_id"] = RoundId;
			room["seconds_left"] = data.seconds_per_question;
			room["total_seconds"] = data.seconds_per_question;
			room["players"] = new JsonArray(players.Select(p => (JsonNode)p.ToJson()).ToArray());
			return room;
		}

		public sealed class Player {
			public string id;
			public User user;
			public string display_name;
			public string avatar_url;
			public bool is_bot;
			public int points;
			public int coins;
			public bool is_first;
			public string state = "thinking";
			public string clientSocketId;
			public int answeredIndex = -1;

			public JsonObject ToJson() {
				return new JsonObject {
					["id"] = id,
					["avatar_url"] = avatar_url,
					["display_name"] = display_name,
					["points"] = points,
					["coins"] = coins,
					["is_bot"] = is_bot,
					["is_first"] = is_first,
					["state"] = state
				};
			}
		}
	}
}
