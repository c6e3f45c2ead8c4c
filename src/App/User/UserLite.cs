using System;
using SQLite4Unity3d;

namespace Fenremex.App.User {

	/// <summary>
	/// One SQLite row per stored login; the same user_id may appear once per country_id.
	/// </summary>
	public class UserLite  {

		public UserLite(){
		}
			
		/// <summary>
		/// Local row key assigned by SQLite, unrelated to the server user_id.
		/// </summary>
		[AutoIncrement]
		[PrimaryKey]
		public int id  { get; set; }

		// logged in user id unique only per application, not per country .. user could have the same user id for different countries..
		public  string user_id { get; set; } 

		// defines the language version of the application besides the generic user information: 'nl-NL'
		public string country_id { get; set; } 

		// user type: 'student' or 'parent' as defined in constants
		public string user_type { get; set; } 

		// if 'user_type' is a student then this 'user' is a parent..this is the reason behind defining 'user_type' as 'student'
		public string parent_user_id { get; set; } 

		// guest account is an School Qubit controlled user that has in's app purchase currency towards school qubits
		// only valid if user_type is 'student'
		// any later detected school qubits is redeemed at app login
		public int is_guest_account { get; set; }

		public string avatar_url { get; set; } 

		public string display_name { get; set; } 

		public string grade { get; set; } 

		public string refresh_token { get; set; } 

		public string access_token { get; set; }

		// DateTime which identifies the lifespan of the 'refresh_token'
		public string expires_at { get; set; }

		// what was last update to user record added by sqlite..current

		public string last_updated { get; set; }

        public bool secure { get; set; }

		/// <summary>
		/// Not a column; a typed view of the expires_at string.
		/// </summary>
		[Ignore]
		public DateTime expires_at_datetime
		{
			get
			{
				// Parsed once and cached; a null or unparsable string yields the time of the first
				// read.
				if (!_expires_at.HasValue) {
					DateTime out_expires_at = DateTime.Now;
					if (DateTime.TryParse (expires_at, out out_expires_at)) {
						
					}
					_expires_at = out_expires_at;
				}
				return _expires_at.Value;
			}
			set
			{
				_expires_at = value;
				// Written with the current culture's default format, which the getter parses back
				// the same way.
				expires_at = _expires_at.Value.ToString ();
			}
		} 
		private DateTime? _expires_at;

		/// <summary>
		/// Copies every column except the row id, so the target keeps its own key.
		/// </summary>
		public void UpdateFrom(UserLite source)
		{
			this.user_id = source.user_id;
			this.country_id = source.country_id;
			this.user_type = source.user_type;
			this.parent_user_id = source.parent_user_id;
			this.is_guest_account = source.is_guest_account;
			this.avatar_url = source.avatar_url;
			this.display_name = source.display_name;
			this.grade = source.grade;
			this.refresh_token = source.refresh_token;
			this.access_token = source.access_token;
			this.expires_at = source.expires_at;
			this.last_updated = source.last_updated;
            this.secure = source.secure;
		}

		public override string ToString ()
		{
			return string.Format ("[UserLite: id={0}, user_id={1}, country_id={2}, user_type={3}, parent_user_id={4}, is_guest_account={5}, avatar_url={6}, display_name={7}, grade={8}, refresh_token={9}, access_token={10}, expires_at={11}, last_updated={12}, secure={13}]", id, user_id, country_id, user_type, parent_user_id, is_guest_account, avatar_url, display_name, grade, MaskToken (refresh_token), MaskToken (access_token), expires_at, last_updated, secure);
		}

		static string MaskToken (string token)
		{
			// Null and empty stay visible as such; any real token prints as "***".
			return string.IsNullOrEmpty (token) ? token : "***";
		}
	}

}
