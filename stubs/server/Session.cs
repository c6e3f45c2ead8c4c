// Stand-in server: one mission being played (a plain mission or a splash-battle round): the answer rules and the mission-in-progress answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public sealed class Session {
		public const int LevelUpBonusCoins = 10;

		public string key;
		public User user;
		public Data.Mission mission;
		public string answerHref;
		public bool splash;
		public int index;
		public int coins;
		public int points;
		public int correct;
		public bool ended;
		public string laneChooserToken = Guid.NewGuid().ToString("N");
		public bool laneChooserTokenUsed;
		public List<JsonObject> results = new List<JsonObject>();
		public Action<Session, JsonArray> onEnd;

		public int Count { get { return mission.questions.Count; } }
		public float Ratio { get { return index / (float)Count; } }
		public JsonObject Current { get { return (JsonObject)mission.questions[index]; } }

		public static Session Find(Store store, User user, string key) {
			Session session;
			store.Sessions.TryGetValue(user.id + "/" + key, out session);
			return session;
		}

		public static Session Start(Store store, User user, string key, Data.Mission mission, string answerHref) {
			Session session = new Session { key = key, user = user, mission = mission, answerHref = answerHref };
			store.Sessions[user.id + "/" + key] = session;
			return session;
		}

		public JsonObject Answer(Call call, Store store) {
			if (ended) throw new Refusal(409, "SessionEnded", "this mission session has ended");
			string questionId = call.Field("question_id") ?? call.Field("qid");
			if (questionId != (string)Current["id"]) {
				throw new Refusal(400, "UnexpectedQuestion", "expected an answer to " + (string)Current["id"] + ", got " + questionId);
			}
			bool isCorrect = Check(Current, call);
			int answerTime;
			int.TryParse(call.Field("answer_time_in_ms") ?? call.Field("atms"), out answerTime);

			JsonArray bonusses = new JsonArray();
			int deltaCoins = 0;
			int deltaPoints = 0;
			if (isCorrect) {
				deltaCoins = mission.coins_per_answer;
				deltaPoints = splash ? SplashPoints(store, mission, answerTime) : mission.points_per_answer;
				int levelBefore = user.Level;
				coins += deltaCoins;
				points += deltaPoints;
				correct++;
				user.total_coins += deltaCoins;
				user.total_xp += mission.points_per_answer;
				if (user.Level > levelBefore) {
					user.total_coins += LevelUpBonusCoins;
					bonusses.Add(Bonus("xp_level_up_bonus", LevelUpBonusCoins, 0));
				}
			}
			results.Add(new JsonObject {
				["is_correct"] = isCorrect,
				["points"] = deltaPoints,
				["coins"] = deltaCoins,
				["delta_points"] = deltaPoints,
				["delta_coins"] = deltaCoins,
				["answer_time_in_ms"] = answerTime,
				["correct_count"] = correct
			});
			user.practice.Add(new User.Practice { subject = Content.SubjectOf(store, mission.id).slug, is_correct = isCorrect, answer_time_in_ms = answerTime, at = DateTime.UtcNow });

			index++;
			if (index >= Count) {
				ended = true;
				if (!splash && !user.completed.Contains(mission.id)) {
					user.completed.Add(mission.id);
					user.total_coins += mission.completion_bonus_coins;
					bonusses.Add(Bonus("mission_completed_bonus", mission.completion_bonus_coins, 0));
				}
				if (onEnd != null) onEnd(this, bonusses);
			}
			return Progress(store, bonusses);
		}

		public static bool Check(JsonObject question, Call call) {
			string text = call.Field("answer_text");
			if (!string.IsNullOrEmpty(text)) {
				bool open = ((string)question["question_type"]).Contains("open");
				return question["answers"].AsArray().Any(a => (open || (bool?)a["is_correct"] == true)
					&& string.Equals(((string)a["answer"] ?? string.Empty).Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));
			}
			bool isCorrect;
			if (!bool.TryParse(call.Field("is_correct"), out isCorrect)) throw new Refusal(400, "MissingField", "is_correct or answer_text is required");
			return isCorrect;
		}

		public static int SplashPoints(Store store, Data.Mission mission, int answerTime) {
			int max = store.Battles.points_max;
			int min = store.Battles.points_min;
			float maxTime = mission.answer_time_in_seconds * 1000f;
			if (maxTime == 0) return max;
			float time = Math.Min(answerTime, maxTime);
			return min + (int)Math.Round((max - min) * Math.Round((maxTime - time) / maxTime, 2));
		}

		static JsonObject Bonus(string type, int coins, int points) {
			return new JsonObject { ["type"] = type, ["coins"] = coins, ["points"] = points };
		}

		public JsonObject Progress(Store store, JsonArray bonusses) {
			JsonArray questions = new JsonArray();
			for (int i = index; i < Count; i++) {
				JsonObject question = (JsonObject)mission.questions[i].DeepClone();
				if (splash) question["answer_time_in_seconds"] = mission.answer_time_in_seconds;
				questions.Add(question);
			}
			int nextPoints = splash ? store.Battles.points_max : mission.points_per_answer;
			JsonObject mip = new JsonObject {
				["questions"] = questions,
				["actions"] = new JsonObject { ["answer_question"] = new JsonObject { ["href"] = answerHref, ["parameters"] = new JsonObject() } },
				["progress"] = new JsonObject {
					["session_coins"] = coins,
					["session_points"] = points,
					["session_percent_completed_ratio"] = Ratio,
					["session_ended"] = ended,
					["completion_text"] = ended ? mission.title + " klaar!" : string.Empty
				},
				["shadow"] = new JsonObject {
					["session_coins"] = coins + mission.coins_per_answer,
					["session_points"] = points + nextPoints,
					["session_percent_completed_ratio"] = Math.Min(1f, (index + 1) / (float)Count),
					["session_ended"] = ended || index + 1 >= Count,
					["will_level_up"] = !ended && User.LevelOf(user.total_xp + mission.points_per_answer) > user.Level,
					["level_up_bonus_coins"] = LevelUpBonusCoins,
					["will_lane_chooser"] = mission.lane_chooser && index == 0,
					["lane_chooser_coins_token"] = laneChooserToken,
					["lane_chooser_skip_allowed"] = true,
					["lane_chooser_collect_stats"] = false,
					["lane_chooser_feedback"] = new JsonObject(),
					["coins_config"] = new JsonObject {
						["name"] = "default", ["version"] = 1,
						["data"] = new JsonObject { ["incorrect_score"] = 0, ["correct_score"] = mission.coins_per_answer }
					},
					["points_config"] = new JsonObject {
						["name"] = "default", ["version"] = 1,
						["data"] = new JsonObject { ["min_score"] = splash ? store.Battles.points_min : mission.points_per_answer, ["max_score"] = nextPoints }
					}
				},
				["xp_and_coins"] = XpAndCoins(user),
				["bonusses"] = bonusses
			};
			if (ended && !splash) {
				string next = Suggested(store);
				if (next != null) {
					mip["suggested_mission"] = Content.MissionNode(store, user, next);
					mip["suggested_mission_type"] = "next_mission";
				}
			}
			return mip;
		}

		string Suggested(Store store) {
			List<string> siblings = Content.TrainerOf(store, mission.id).missions;
			int position = siblings.IndexOf(mission.id);
			if (position + 1 < siblings.Count) return siblings[position + 1];
			return store.Content.featured.FirstOrDefault(id => id != mission.id && !user.completed.Contains(id));
		}

		public static JsonObject XpAndCoins(User user) {
			int xpInLevel = user.total_xp % User.XpPerLevel;
			float ratio = xpInLevel / (float)User.XpPerLevel;
			return new JsonObject {
				["total_coins"] = user.total_coins,
				["formatted_total_coins"] = user.total_coins.ToString(),
				["total_xp"] = user.total_xp,
				["formatted_total_xp"] = user.total_xp.ToString(),
				["xp_level"] = user.Level,
				["percentage_ratio_to_next_level"] = ratio,
				["percentage_to_next_level"] = ratio * 100,
				["xp_to_next_level"] = User.XpPerLevel - xpInLevel
			};
		}
	}
}
