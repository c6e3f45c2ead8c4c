// Stand-in server: the shapes of the data files under data/ (field names as in the JSON).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Data {

		public class UsersFile {
			public JsonArray grades;
			public List<User> users;
		}

		public class ContentFile {
			public List<string> featured;
			public List<Subject> subjects;
		}

		public class Node {
			public string slug;
			public string title;
			public string skin_code;
			public string image_url;
		}

		/// <summary>
		/// A subject without grades is taught in every grade.
		/// </summary>
		public class Subject : Node {
			public List<int> grades;
			public List<Category> categories;
		}

		public class Category : Node {
			public List<Trainer> trainers;
		}

		public class Trainer : Node {
			public List<string> missions;
		}

		public class MissionsFile {
			public List<Mission> missions;
		}

		public class Mission {
			public string id;
			public string slug;
			public string title;
			public string level_title;
			public string description;
			public string image_url;
			public bool locked;
			public int coins_per_answer;
			public int points_per_answer;
			public int completion_bonus_coins;
			public int answer_time_in_seconds;
			public bool lane_chooser;
			public JsonArray questions;
		}

		public class ShopFile {
			public List<Avatar> avatars;
			public List<Goodie> goodies;
		}

		public class Avatar {
			public string id;
			public string image_url;
			public int cost;
			public int required_level;
		}

		public class Goodie {
			public string id;
			public string title;
			public string description;
			public int cost;
			public string image_url;
			public string web_url;
			public string cta_buy;
		}

		public class ProductsFile {
			public List<Product> products;
		}

		public class Product {
			public string name;
			public string product_id;
			public int duration_days;
			public string duration_text;
			public bool is_auto_renew;
			public string status_text;
			public string store_name;
			public string subscription_type;
		}

		public class BattlesFile {
			public List<Room> rooms;
			public List<Bot> bots;
			public string splash_mission;
			public int points_min;
			public int points_max;
			public int expires_in;
			public List<Opponent> opponents;
		}

		public class Room {
			public string id;
			public string image_url;
			public string mission;
			public string subject_code;
			public int coins_per_answer;
			public int max_players;
			public int seconds_per_question;
		}

		public class Bot {
			public string id;
			public string display_name;
			public string avatar_url;
		}

		public class Opponent {
			public string user_id;
			public string display_name;
			public string avatar_url;
			public int xp_level;
			public string description;
			public string status;
			public List<RecordedAnswer> answers;
			public List<RecordedAnswer> your_answers;
		}

		public class RecordedAnswer {
			public bool is_correct;
			public int answer_time_in_ms;
		}
	}
}
