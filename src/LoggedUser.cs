/*
 * Serializable shapes of the legacy saved-user records that MigrateLegacyUsers reads back with
 * BinaryFormatter. The field names and types have to match what was written for deserialization to
 * fill them.
 */
using SimpleJson;
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Tokens
{
    public string access_token;
    public string refresh_token;
}

[Serializable]
public class Membership
{
	public bool is_auto_renew;
	public string name;
	public string status;
	public bool is_expired;
}

[Serializable]
public class LoggedUser
{
	public List<string> child_ids = new List<string>();

	/// <summary>
	/// SerializeField lets Unity serialize these private fields; BinaryFormatter reads them
	/// regardless, because the class is Serializable.
	/// </summary>
	[SerializeField]
	Tokens userTokens;
	public Tokens UserTokens
	{
		get {
			return userTokens;
		}
		set {
			userTokens = value;
		}
	}
	public bool allow_concurrent_login;
	public string avatar_url;

	[SerializeField]
	byte[] avatarimagebytearray;

	public bool can_play;
	public string display_name;
	public string formatted_total_coins;
	public string formatted_total_xp;
	public string grade;
	public string id;
	public string parent_id;
	public float percentage_ratio_to_next_level;
	public int percentage_to_next_level;
	public string smartfox_authorization_code;
	public int total_coins;
	public int total_xp;
	public string user_subtype;
	private string signin_url;
	public string user_type;
    public string username;
	public int xp_level;
	public Membership membership;
	public bool is_own_child;
	public string first_name;
	public string last_name;
	public bool parentalgatepassed;
}
