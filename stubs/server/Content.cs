// Stand-in server: the student's content tree (/v2/unitab with the subjects of the child's grade, subjects, categories, trainers, mission nodes) from data/content.json.
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Content {
		public const string Root = "/api/v2/missies";

		public static void Register(GameServer server) {
			Store store = server.Store;
			server.Map("GET", "/api/v2/unitab", Access.User, call => {
				if (call.User.IsParent) Parent.Home(call, store);
				else call.Reply(Home(call.User, store));
			});
			server.Map("GET", Root + "/([^/]+)", Access.User, call => {
				Data.Subject subject = FindSubject(store, call.Group(1));
				call.Reply(new JsonObject { ["trainercategories"] = new JsonArray(subject.categories.Select(c => (JsonNode)CategoryNode(subject, c)).ToArray()) });
			});
			server.Map("GET", Root + "/([^/]+)/([^/]+)", Access.User, call => {
				Data.Subject subject = FindSubject(store, call.Group(1));
				Data.Category category = FindCategory(subject, call.Group(2));
				call.Reply(new JsonObject { ["mission_trainers"] = new JsonArray(category.trainers.Select(t => (JsonNode)TrainerNode(subject, category, t)).ToArray()) });
			});
			server.Map("GET", Root + "/([^/]+)/([^/]+)/([^/]+)", Access.User, call => {
				Data.Subject subject = FindSubject(store, call.Group(1));
				Data.Trainer trainer = FindTrainer(FindCategory(subject, call.Group(2)), call.Group(3));
				call.Reply(new JsonObject { ["missions"] = new JsonArray(trainer.missions.Select(id => (JsonNode)MissionNode(store, call.User, id)).ToArray()) });
			});
			server.Map("GET", Root + "/([^/]+)/([^/]+)/([^/]+)/([^/]+)", Access.User, call => {
				Data.Mission mission = FindMission(store, call);
				JsonObject node = MissionNode(store, call.User, mission.id);
				node["actions"] = new JsonObject {
					["start"] = new JsonObject { ["href"] = MissionHref(store, mission.id) + "/start", ["parameters"] = new JsonObject { ["mission_id"] = mission.id } }
				};
				call.Reply(node);
			});
		}

		static JsonObject Home(User user, Store store) {
			JsonObject home = new JsonObject {
				["trainergroups"] = new JsonArray(store.Content.subjects.Where(s => s.grades == null || s.grades.Contains(user.grade_id)).Select(s => (JsonNode)SubjectNode(s)).ToArray()),
				["featured_missions"] = new JsonArray(store.Content.featured.Select(id => (JsonNode)MissionNode(store, user, id)).ToArray()),
				["live_battle"] = new JsonObject { ["title"] = "Big live battle", ["rooms_count"] = store.Battles.rooms.Count },
				["gift_shop"] = new JsonObject { ["title"] = "Cadeauwinkel", ["total_coins"] = user.total_coins }
			};
			JsonObject splash = Battles.FeaturedSplash(store, user);
			if (splash != null) home["splash_battle"] = splash;
			return home;
		}

		static JsonObject SubjectNode(Data.Subject subject) {
			return Node(Root + "/" + subject.slug, "TrainerCategoryList", "TrainerGroup", subject, subject.skin_code);
		}

		static JsonObject CategoryNode(Data.Subject subject, Data.Category category) {
			return Node(Root + "/" + subject.slug + "/" + category.slug, "MissionTrainerList", "TrainerCategory", category, category.skin_code ?? subject.skin_code);
		}

		static JsonObject TrainerNode(Data.Subject subject, Data.Category category, Data.Trainer trainer) {
			return Node(Root + "/" + subject.slug + "/" + category.slug + "/" + trainer.slug, "MissionItemList", "MissionTrainer", trainer, trainer.skin_code ?? subject.skin_code);
		}

		static JsonObject Node(string href, string hrefType, string type, Data.Node data, string skin) {
			return new JsonObject {
				["href"] = href,
				["href_type"] = hrefType,
				["type"] = type,
				["title"] = data.title,
				["image_url"] = data.image_url,
				["skin_code"] = skin
			};
		}

		public static JsonObject MissionNode(Store store, User user, string missionId) {
			Data.Mission mission = store.Missions[missionId];
			Session session = Session.Find(store, user, missionId);
			string state = "not-started";
			float ratio = 0;
			if (mission.locked) {
				state = "locked";
			} else if (session != null && !session.ended && session.index > 0) {
				state = "in-progress";
				ratio = session.Ratio;
			} else if (user.completed.Contains(missionId)) {
				state = "completed";
				ratio = 1;
			}
			return new JsonObject {
				["href"] = MissionHref(store, missionId),
				["href_type"] = "Mission",
				["type"] = "MissionItem",
				["title"] = mission.title,
				["image_url"] = mission.image_url,
				["skin_code"] = SubjectOf(store, missionId).skin_code,
				["state"] = state,
				["percent_completed_ratio"] = ratio,
				["description"] = mission.description,
				["level_title"] = mission.level_title
			};
		}

		public static string MissionHref(Store store, string missionId) {
			foreach (Data.Subject subject in store.Content.subjects) {
				foreach (Data.Category category in subject.categories) {
					foreach (Data.Trainer trainer in category.trainers) {
						if (trainer.missions.Contains(missionId)) {
							return Root + "/" + subject.slug + "/" + category.slug + "/" + trainer.slug + "/" + store.Missions[missionId].slug;
						}
					}
				}
			}
			return Root + "/unlisted/" + missionId;
		}

		public static Data.Subject SubjectOf(Store store, string missionId) {
			return store.Content.subjects.FirstOrDefault(s => s.categories.Any(c => c.trainers.Any(t => t.missions.Contains(missionId)))) ?? store.Content.subjects[0];
		}

		public static Data.Trainer TrainerOf(Store store, string missionId) {
			return store.Content.subjects.SelectMany(s => s.categories).SelectMany(c => c.trainers).FirstOrDefault(t => t.missions.Contains(missionId));
		}

		public static Data.Mission FindMission(Store store, Call call) {
			Data.Trainer trainer = FindTrainer(FindCategory(FindSubject(store, call.Group(1)), call.Group(2)), call.Group(3));
			Data.Mission mission = trainer.missions.Select(id => store.Missions[id]).FirstOrDefault(m => m.slug == call.Group(4));
			if (mission == null) throw new Refusal(404, "NotFound", "no mission " + call.Group(4));
			return mission;
		}

		static Data.Subject FindSubject(Store store, string slug) {
			Data.Subject subject = store.Content.subjects.FirstOrDefault(s => s.slug == slug);
			if (subject == null) throw new Refusal(404, "NotFound", "no subject " + slug);
			return subject;
		}

		static Data.Category FindCategory(Data.Subject subject, string slug) {
			Data.Category category = subject.categories.FirstOrDefault(c => c.slug == slug);
			if (category == null) throw new Refusal(404, "NotFound", "no category " + slug);
			return category;
		}

		static Data.Trainer FindTrainer(Data.Category category, string slug) {
			Data.Trainer trainer = category.trainers.FirstOrDefault(t => t.slug == slug);
			if (trainer == null) throw new Refusal(404, "NotFound", "no trainer " + slug);
			return trainer;
		}
	}
}
