/*
 * Common user model for parent and child accounts, with two ways in and one way out.
 * DeserializeFromJson builds a ParentUser or ChildUser from an API object, DeserializeFromUserLite
 * rebuilds one from a stored UserLite row, and GetUserLite produces the row to store. CopySelf
 * merges fresh data into an existing instance while keeping the later-expiring token. The UserLite
 * that is built or assigned is cached on the instance, so repeated GetUserLite calls update and
 * return the same row object.
 */
using System;
using SimpleJson;
using UnityEngine;
using Fenremex.Core.Network;

namespace Fenremex.App.User
{
	[Serializable]
	public abstract class BaseUser
	{
		public bool can_play;
		public string avatar_url;
		public string display_name;
		public string formatted_total_coins;
		public string formatted_total_xp;
		public string grade;
		public int grade_id;
		public string id;
		public float percentage_ratio_to_next_level;
		public float percentage_to_next_level;
		public int total_coins;
		public string username;
		public string user_subtype;
		public string user_type;
		public OAuth2Token token;
		public MembershipLite membership;
		public int xp_level;
		public int xp_to_next_level;
		public Sprite avatar_url_sprite;
        public bool is_guest_account;

        public string http401_error_code;
        public string http401_error_description;

        // start of custom properties ----------------
			  
		public string formatted_xp_level
		{
			get {
				return string.Format ("{0}", xp_level);
			}
		}

        /// <summary>
        /// Not read from the JSON; it is set only by DeserializeFromJson, from its argument.
        /// </summary>
        public string country_id
        {
            get; private set;
        }

        public static BaseUser DeserializeFromJson(JsonObject jsonObj, string country_id  )
        {
            BaseUser child = null;
            // Without a user_type key the result is null; any type other than parent becomes a
            // ChildUser.
            if (jsonObj.ContainsKey("user_type")) {
                String user_type = jsonObj["user_type"].ToString();
                if (user_type == "parent") {
					child = SimpleJSON.DeserializeObject<ParentUser>(jsonObj);
                    child.country_id = country_id;
                }
                else {
					child = SimpleJSON.DeserializeObject<ChildUser>(jsonObj);
                    child.country_id = country_id;
                }
            }
            return child;
        }  

        public virtual void CopySelf(BaseUser source)
        {
            //data that can be updated for existing user
            this.can_play = source.can_play;
            this.avatar_url = source.avatar_url;
            this.display_name = source.display_name;
            this.formatted_total_coins = source.formatted_total_coins;
            this.formatted_total_xp = source.formatted_total_xp;
            this.grade = source.grade;
            this.grade_id = source.grade_id;
            this.id = source.id;
            this.percentage_ratio_to_next_level = source.percentage_ratio_to_next_level;
            this.percentage_to_next_level = source.percentage_to_next_level;
            this.total_coins = source.total_coins;
            this.username = source.username;
            this.user_subtype = source.user_subtype;
            this.user_type = source.user_type;
            // The token is taken from the source when none is held yet, or when the source token
            // expires later, so the kept token is the one with the later expires_at.
            if (this.token == null)
            {
                this.token = source.token;
            }
            if (source.token != null && (source.token.expires_at) > this.token.expires_at)
            {
                this.token = source.token;
            }
            this.membership = source.membership;
            this.xp_level = source.xp_level;
            this.xp_to_next_level = source.xp_to_next_level;
        }

		// persist user lite data from current user
		UserLite userLite = null;
		public virtual UserLite GetUserLite()
		{
			if (userLite == null) {
				userLite = new UserLite()  {
					user_id = id,
					country_id = country_id,
					user_type = user_type,
					parent_user_id = string.Empty,
					is_guest_account = is_guest_account? 1:0
				};
			}

			userLite.avatar_url = avatar_url;
			userLite.display_name = display_name;
			userLite.grade = grade;
			userLite.last_updated = DateTime.Now.ToString ();

			if (token != null) {
				userLite.refresh_token = token.refresh_token;
				userLite.access_token = token.access_token;
				userLite.expires_at_datetime = token.expires_at;
			}

			return userLite;
		}

		public static BaseUser DeserializeFromUserLite(UserLite userLite)
		{
			BaseUser user = null;
			// Any user_type other than parent, including null, yields a ChildUser.
			if (userLite.user_type == "parent") {
				user = new ParentUser ();
			} 
			else {
				user = new ChildUser ();
			}

			user.AssignFrom (userLite);
			return user;
		}

		/// <summary>
		/// Rebuilds the token from the stored values and keeps the row itself as the cache, so a
		/// later GetUserLite updates this same row, including its database id.
		/// </summary>
		protected virtual void AssignFrom(UserLite userLite)
		{
			token = new OAuth2Token (userLite.access_token, userLite.refresh_token, userLite.expires_at_datetime);
			id = userLite.user_id;
			user_type = userLite.user_type;
			avatar_url = userLite.avatar_url;
			display_name = userLite.display_name;
			grade = userLite.grade;
			is_guest_account = userLite.is_guest_account == 1;

			this.userLite = userLite;
		}
	}
}
