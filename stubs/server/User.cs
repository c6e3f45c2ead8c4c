// Stand-in server: one account (child or parent) as loaded from data/users.json and kept for the run.
using System;
using System.Collections.Generic;

namespace Fenremex.Server {

	public sealed class User {
		public const int XpPerLevel = 100;

		public string id;
		public string username;
		public string password;
		public string user_type;
		public string user_subtype;
		public string display_name;
		public string email;
		public int grade_id;
		public int total_coins;
		public int total_xp;
		public string avatar_id;
		public List<string> avatars = new List<string>();
		public string parent_id;
		public List<string> children = new List<string>();
		public bool school_closed;
		public Membership membership;

		public bool is_guest;
		public HashSet<string> completed = new HashSet<string>();
		public List<Practice> practice = new List<Practice>();
		public string push_token;

		public bool IsParent { get { return user_type == "parent"; } }
		public int Level { get { return LevelOf(total_xp); } }

		public static int LevelOf(int xp) {
			return 1 + xp / XpPerLevel;
		}

		public class Membership {
			public string name;
			public string status;
			public bool is_auto_renew;
			public DateTime expires_at;

			public bool IsExpired { get { return expires_at < DateTime.UtcNow; } }
		}

		public class Practice {
			public string subject;
			public bool is_correct;
			public int answer_time_in_ms;
			public DateTime at;
		}
	}
}
