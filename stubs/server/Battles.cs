// Stand-in server: live battles (rooms, join, round flow over the websocket, answers, leave) and splash battles (opponents, challenge, accept, play, answer, acknowledge).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Battles {
		public const int SplashWinnerBonusCoins = 10;
		const string Rooms = "/api/v2/game/live-battle/rooms";
		const string Splash = "/api/v1/game/splash-battle";

		public static void Register(GameServer server, Socket socket) {
			Store store = server.Store;
			socket.onConnect = connection => {
				if (Bind(store, socket, connection, null) != null) connection.Send(store.Rooms[connection.roomId].Room());
			};
			socket.onFrame = (connection, action, nodeId, msg) => OnFrame(store, socket, connection, action, nodeId);

			server.Map("GET", Rooms, Access.User, call => call.Reply(new JsonObject {
				["rooms"] = new JsonArray(store.Rooms.Values.Select(r => (JsonNode)r.Item()).ToArray()),
				["wss_actions"] = new JsonObject { ["lobby"] = Channel("lobby"), ["detailed_lobby"] = Channel("detailed_lobby") }
			}));
			server.Map("POST", Rooms + "/([^/]+)/join", Access.User, call => Join(call, store, socket));
			server.Map("GET", Rooms + "/([^/]+)/rounds/([0-9]+)/mission", Access.User, call => {
				LiveRoom room = FindRoom(store, call.Group(1));
				call.Reply(new JsonObject { ["questions"] = room.mission.questions.DeepClone() });
			});
			server.Map("POST", Rooms + "/([^/]+)/answer", Access.User, call => Answer(call, store, socket));
			server.Map("POST", Rooms + "/([^/]+)/leave", Access.User, call => Leave(call, store, socket));

			server.Map("GET", Splash + "/opponents", Access.User, call => call.Reply(new JsonObject {
				["opponents"] = new JsonArray(store.Battles.opponents.Where(o => o.user_id != call.User.id).Select(o => (JsonNode)Item(store, call.User, DuelOf(store, call.User, o.user_id))).ToArray())
			}));
			server.Map("POST", Splash + "/([^/]+)/challenge", Access.User, call => Begin(call, store, "challenge"));
			server.Map("POST", Splash + "/([^/]+)/accept", Access.User, call => Begin(call, store, "challenged"));
			server.Map("POST", Splash + "/([^/]+)/play", Access.User, call => Play(call, store));
			server.Map("POST", Splash + "/([^/]+)/answer", Access.User, call => {
				Session session = Session.Find(store, call.User, "splash/" + call.Group(1));
				if (session == null) throw new Refusal(409, "NoSession", "this battle was not played");
				call.Reply(session.Answer(call, store));
			});
			server.Map("POST", Splash + "/([^/]+)/acknowledge", Access.User, call => {
				Duel duel = DuelOf(store, call.User, call.Group(1));
				if (duel.status != "result_available") throw new Refusal(409, "NoResult", "no result to acknowledge");
				duel.Reset();
				call.Reply(new JsonObject { ["success"] = true });
			});
		}

		static JsonObject Channel(string nodeId) {
			return new JsonObject { ["node_id"] = nodeId, ["sub"] = "subscribe", ["unsub"] = "unsubscribe" };
		}

		static LiveRoom FindRoom(Store store, string id) {
			LiveRoom room;
			if (!store.Rooms.TryGetValue(id, out room)) throw new Refusal(404, "NotFound", "no room " + id);
			return room;
		}

		static void Join(Call call, Store store, Socket socket) {
			LiveRoom room = FindRoom(store, call.Group(1));
			LiveRoom.Player player = room.PlayerOf(call.User);
			if (player == null) {
				if (!room.MayJoin) throw new Refusal(409, "RoomFull", "room " + room.data.id + " is full");
				player = new LiveRoom.Player {
					id = "player-" + call.User.id,
					user = call.User,
					display_name = call.User.display_name,
					avatar_url = store.AvatarUrl(call.User)
				};
				room.players.Add(player);
			}
			player.clientSocketId = call.Field("client_socket_id");
			call.Reply(new JsonObject {
				["current_player_id"] = player.id,
				["actions"] = new JsonObject {
					["leave"] = new JsonObject { ["href"] = room.Href + "/leave", ["parameters"] = new JsonObject() },
					["answer"] = new JsonObject { ["href"] = room.Href + "/answer", ["parameters"] = new JsonObject() }
				}
			});
			foreach (Socket.Connection connection in socket.Connections.Where(c => c.playerId == null).Reverse()) {
				if (Bind(store, socket, connection, player) != null) {
					connection.Send(room.Room());
					break;
				}
			}
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattlePlayer_Join" }, player.ToJson(), player.id);
			socket.Publish("lobby", Merge(new JsonObject { ["type"] = "LiveBattleRoomItem_Update" }, room.Item()));
		}

		static LiveRoom.Player Bind(Store store, Socket socket, Socket.Connection connection, LiveRoom.Player wanted) {
			if (connection.playerId != null) return null;
			HashSet<string> connected = new HashSet<string>(socket.Connections.Where(c => c.playerId != null).Select(c => c.playerId));
			foreach (LiveRoom room in store.Rooms.Values) {
				foreach (LiveRoom.Player player in room.players.Where(p => !p.is_bot && !connected.Contains(p.id))) {
					if (wanted != null && player != wanted) continue;
					if (connection.clientId != null && player.clientSocketId != null && connection.clientId != player.clientSocketId) continue;
					connection.playerId = player.id;
					connection.roomId = room.data.id;
					return player;
				}
			}
			return null;
		}

		static void Publish(LiveRoom room, Socket socket, JsonObject head, JsonObject body, string skipPlayerId) {
			JsonObject msg = Merge(head, body);
			foreach (Socket.Connection connection in socket.Connections.Where(c => c.roomId == room.data.id && c.playerId != skipPlayerId)) {
				connection.Send((JsonObject)msg.DeepClone());
			}
		}

		static JsonObject Merge(JsonObject head, JsonObject body) {
			foreach (KeyValuePair<string, JsonNode> pair in body.ToList()) {
				body.Remove(pair.Key);
				head[pair.Key] = pair.Value;
			}
			return head;
		}

		static void OnFrame(Store store, Socket socket, Socket.Connection connection, string action, string nodeId) {
			LiveRoom room = store.Rooms.Values.FirstOrDefault(r => r.NodeId == nodeId);
			if (room == null && connection.roomId != null) room = store.Rooms[connection.roomId];
			if (room == null) return;
			if (connection.playerId == null) Bind(store, socket, connection, null);
			if (action == "client_ready") {
				if (room.subState == "initial") StartQuestion(room, 0);
				else if (room.subState == "leader_board") NextQuestion(room, socket);
				connection.Send(Timer(room));
				connection.Send(new JsonObject {
					["type"] = "LiveBattleRoom_StartClient",
					["id"] = room.data.id,
					["screen"] = room.subState == "leader_board" ? "leader_board_screen" : "question_screen"
				});
			} else if (action == "client_reconnect") {
				connection.Send(room.Room());
			} else if (action == "leader_board_done" && room.subState == "leader_board") {
				NextQuestion(room, socket);
			} else if (action == "end_animation_done" && room.subState == "reward") {
				NextRound(room, socket);
			}
		}

		static JsonObject Timer(LiveRoom room) {
			return new JsonObject { ["type"] = "LiveBattleRoom_TimerUpdate", ["seconds_left"] = room.data.seconds_per_question, ["total_seconds"] = room.data.seconds_per_question };
		}

		static void StartQuestion(LiveRoom room, int index) {
			room.questionIndex = index;
			room.subState = "answering";
			foreach (LiveRoom.Player player in room.players) {
				player.state = "thinking";
				player.is_first = false;
			}
		}

		static void Answer(Call call, Store store, Socket socket) {
			LiveRoom room = FindRoom(store, call.Group(1));
			LiveRoom.Player player = room.PlayerOf(call.User);
			if (player == null) throw new Refusal(403, "NotInRoom", "join the room first");
			int index;
			int.TryParse(call.Field("question_index"), out index);
			string roundId = call.Field("round_id");
			if (room.subState != "answering" || index != room.questionIndex || (roundId != null && roundId != room.RoundId)) {
				throw new Refusal(409, "StaleAnswer", "question " + index + " of round " + roundId + " is not being asked");
			}
			if (player.answeredIndex == index) throw new Refusal(409, "AlreadyAnswered", "question " + index + " was already answered");
			JsonObject question = (JsonObject)room.mission.questions[index];
			if (call.Field("question_id") != (string)question["id"]) throw new Refusal(400, "UnexpectedQuestion", "question " + index + " is " + (string)question["id"]);
			bool isCorrect = Session.Check(question, call);
			int answerTime;
			int.TryParse(call.Field("answer_time_in_ms"), out answerTime);
			call.User.practice.Add(new User.Practice { subject = Content.SubjectOf(store, room.mission.id).slug, is_correct = isCorrect, answer_time_in_ms = answerTime, at = DateTime.UtcNow });
			Score(room, socket, player, isCorrect);
			for (int i = 0; i < room.players.Count; i++) {
				LiveRoom.Player bot = room.players[i];
				if (bot.is_bot && bot.answeredIndex != index) Score(room, socket, bot, (index + i + room.round) % 3 != 0);
			}
			if (room.YetToAnswer == 0) AllAnswered(room, socket);
			call.Reply(new JsonObject { ["success"] = true });
		}

		static void Score(LiveRoom room, Socket socket, LiveRoom.Player player, bool isCorrect) {
			bool first = isCorrect && !room.players.Any(p => p.is_first);
			int bonus = first ? LiveRoom.FirstBonusPoints : 0;
			int deltaPoints = isCorrect ? LiveRoom.PointsPerAnswer + bonus : 0;
			int deltaCoins = isCorrect ? room.data.coins_per_answer : 0;
			player.points += deltaPoints;
			player.coins += deltaCoins;
			player.is_first = first;
			player.state = isCorrect ? "answered_correct" : "answered_wrong";
			player.answeredIndex = room.questionIndex;
			room.jackpot += deltaCoins;
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattlePlayer_Answer" }, new JsonObject {
				["id"] = player.id,
				["is_correct"] = isCorrect,
				["is_first"] = first,
				["points"] = player.points,
				["delta_points"] = deltaPoints,
				["bonus_points"] = bonus,
				["delta_coins"] = deltaCoins
			}, null);
		}

		/// <summary>
		/// After the last question the rewards come at once, in place of the leaderboard round.
		/// </summary>
		static void AllAnswered(LiveRoom room, Socket socket) {
			if (room.questionIndex + 1 < room.mission.questions.Count) {
				room.subState = "leader_board";
				Publish(room, socket, new JsonObject { ["type"] = "LiveBattleRoom_All_Answered" }, new JsonObject(), null);
				return;
			}
			room.subState = "reward";
			LiveRoom.Player winner = room.players.OrderByDescending(p => p.points).First();
			room.winnerName = winner.display_name;
			foreach (LiveRoom.Player player in room.players.Where(p => p.user != null)) player.user.total_coins += player.coins;
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattleRoom_Reward" }, new JsonObject {
				["players"] = new JsonArray(room.players.Select(p => (JsonNode)new JsonObject { ["id"] = p.id, ["coins"] = p.coins, ["points"] = p.points }).ToArray())
			}, null);
		}

		static void NextQuestion(LiveRoom room, Socket socket) {
			StartQuestion(room, room.questionIndex + 1);
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattleRoom_Update" }, room.State(), null);
			Publish(room, socket, Timer(room), new JsonObject(), null);
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattleRoom_ShowQuestion" }, new JsonObject { ["id"] = room.data.id, ["current_question_index"] = room.questionIndex }, null);
		}

		static void NextRound(LiveRoom room, Socket socket) {
			room.round++;
			room.questionIndex = 0;
			room.subState = "initial";
			room.jackpot = 0;
			foreach (LiveRoom.Player player in room.players) {
				player.points = 0;
				player.coins = 0;
				player.is_first = false;
				player.state = "thinking";
				player.answeredIndex = -1;
			}
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattleRoom_NextRound" }, new JsonObject(), null);
			Publish(room, socket, room.Room(), new JsonObject(), null);
		}

		static void Leave(Call call, Store store, Socket socket) {
			LiveRoom room = FindRoom(store, call.Group(1));
			LiveRoom.Player player = room.PlayerOf(call.User);
			if (player == null) throw new Refusal(409, "NotInRoom", "not in room " + room.data.id);
			room.players.Remove(player);
			foreach (Socket.Connection connection in socket.Connections.Where(c => c.playerId == player.id)) {
				connection.playerId = null;
				connection.roomId = null;
			}
			Publish(room, socket, new JsonObject { ["type"] = "LiveBattlePlayer_Leave" }, new JsonObject { ["id"] = player.id }, null);
			if (room.subState == "answering" && room.YetToAnswer == 0) AllAnswered(room, socket);
			socket.Publish("lobby", Merge(new JsonObject { ["type"] = "LiveBattleRoomItem_Update" }, room.Item()));
			call.Reply(new JsonObject { ["success"] = true });
		}

		public static JsonObject FeaturedSplash(Store store, User user) {
			Data.Opponent opponent = store.Battles.opponents.FirstOrDefault(o => o.user_id != user.id && (DuelOf(store, user, o.user_id).status == "challenged" || DuelOf(store, user, o.user_id).status == "result_available"));
			return opponent == null ? null : Item(store, user, DuelOf(store, user, opponent.user_id));
		}

		static Duel DuelOf(Store store, User user, string opponentId) {
			Duel duel;
			if (store.Duels.TryGetValue(user.id + "/" + opponentId, out duel)) return duel;
			Data.Opponent opponent = store.Battles.opponents.FirstOrDefault(o => o.user_id == opponentId);
			if (opponent == null) throw new Refusal(404, "NotFound", "no opponent " + opponentId);
			Data.Mission mission = store.Missions[store.Battles.splash_mission];
			duel = new Duel { opponent = opponent, status = opponent.status, ghost = Recorded(store, mission, opponent.answers), yours = Recorded(store, mission, opponent.your_answers) };
			store.Duels[user.id + "/" + opponentId] = duel;
			return duel;
		}

		static List<JsonObject> Recorded(Store store, Data.Mission mission, List<Data.RecordedAnswer> answers) {
			if (answers == null) return null;
			List<JsonObject> results = new List<JsonObject>();
			int correct = 0;
			foreach (Data.RecordedAnswer answer in answers) {
				int points = answer.is_correct ? Session.SplashPoints(store, mission, answer.answer_time_in_ms) : 0;
				int coins = answer.is_correct ? mission.coins_per_answer : 0;
				if (answer.is_correct) correct++;
				results.Add(new JsonObject {
					["is_correct"] = answer.is_correct, ["points"] = points, ["coins"] = coins, ["delta_points"] = points, ["delta_coins"] = coins,
					["answer_time_in_ms"] = answer.answer_time_in_ms, ["correct_count"] = correct
				});
			}
			return results;
		}

		static JsonObject Stats(List<JsonObject> results) {
			return new JsonObject {
				["results"] = new JsonArray(results.Select(r => r.DeepClone()).ToArray()),
				["session_coins"] = results.Sum(r => (int)r["coins"]),
				["session_points"] = results.Sum(r => (int)r["points"])
			};
		}

		static JsonObject Item(Store store, User user, Duel duel) {
			string href = Splash + "/" + duel.opponent.user_id;
			JsonObject actions = new JsonObject { ["play"] = new JsonObject { ["href"] = href + "/play", ["parameters"] = new JsonObject() } };
			if (duel.status == "challenge") actions["challenge"] = new JsonObject { ["href"] = href + "/challenge", ["parameters"] = new JsonObject() };
			if (duel.status == "challenged") actions["accept"] = new JsonObject { ["href"] = href + "/accept", ["parameters"] = new JsonObject() };
			if (duel.status == "result_available") actions["acknowledge_result"] = new JsonObject { ["href"] = href + "/acknowledge", ["parameters"] = new JsonObject() };
			JsonObject item = new JsonObject {
				["user_id"] = duel.opponent.user_id,
				["avatar_url"] = duel.opponent.avatar_url,
				["display_name"] = duel.opponent.display_name,
				["xp_level"] = duel.opponent.xp_level,
				["description"] = duel.opponent.description,
				["status"] = duel.status,
				["actions"] = actions,
				["correct_count"] = duel.ghost == null ? 0 : duel.ghost.Count(r => (bool)r["is_correct"]),
				["points"] = duel.ghost == null ? 0 : duel.ghost.Sum(r => (int)r["points"]),
				["your_correct_count"] = duel.yours == null ? 0 : duel.yours.Count(r => (bool)r["is_correct"]),
				["your_points"] = duel.yours == null ? 0 : duel.yours.Sum(r => (int)r["points"]),
				["your_avatar_url"] = store.AvatarUrl(user)
			};
			item["is_winner"] = duel.ghost != null && duel.yours != null && (int)item["points"] > (int)item["your_points"];
			if (duel.ghost != null) item["opponent_answer_stats"] = Stats(duel.ghost);
			if (duel.yours != null) item["your_answer_stats"] = Stats(duel.yours);
			return item;
		}

		static void Begin(Call call, Store store, string fromStatus) {
			Duel duel = DuelOf(store, call.User, call.Group(1));
			if (duel.status != fromStatus) throw new Refusal(409, "WrongBattleState", "battle is " + duel.status + ", not " + fromStatus);
			duel.challenger = fromStatus == "challenge";
			duel.status = "waiting";
			duel.played = false;
			duel.expires_at = DateTime.UtcNow.AddSeconds(store.Battles.expires_in);
			call.Reply(new JsonObject { ["opponent"] = Item(store, call.User, duel), ["expires_in"] = store.Battles.expires_in });
		}

		static void Play(Call call, Store store) {
			Duel duel = DuelOf(store, call.User, call.Group(1));
			if (duel.status != "waiting" || duel.played) throw new Refusal(409, "WrongBattleState", "battle is not waiting to be played");
			if (duel.expires_at < DateTime.UtcNow) throw new Refusal(410, "BattleExpired", "this battle has expired");
			duel.played = true;
			Data.Mission mission = store.Missions[store.Battles.splash_mission];
			Session session = Session.Start(store, call.User, "splash/" + duel.opponent.user_id, mission, Splash + "/" + duel.opponent.user_id + "/answer");
			session.splash = true;
			session.onEnd = (ended, bonusses) => Finish(store, duel, ended, bonusses);
			JsonObject mip = session.Progress(store, new JsonArray());
			if (duel.ghost != null) mip["opponent_results"] = Stats(duel.ghost);
			call.Reply(mip);
		}

		static void Finish(Store store, Duel duel, Session session, JsonArray bonusses) {
			duel.yours = session.results.Select(r => (JsonObject)r.DeepClone()).ToList();
			if (duel.challenger) return;
			if (session.points > duel.ghost.Sum(r => (int)r["points"])) {
				session.user.total_coins += SplashWinnerBonusCoins;
				bonusses.Add(new JsonObject { ["type"] = "splash_battle_winner", ["coins"] = SplashWinnerBonusCoins, ["points"] = 0 });
			}
			duel.Reset();
		}

		public sealed class Duel {
			public Data.Opponent opponent;
			public string status;
			public List<JsonObject> ghost;
			public List<JsonObject> yours;
			public bool challenger;
			public bool played;
			public DateTime expires_at;

			public void Reset() {
				status = "challenge";
				ghost = null;
				yours = null;
				played = false;
			}
		}
	}
}
