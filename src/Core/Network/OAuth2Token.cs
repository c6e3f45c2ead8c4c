using System;
using SimpleJson;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// An access token with its refresh token. A refresh updates the same object, so every holder
	/// of it sees the new tokens.
	/// </summary>
	[Serializable]
	public class OAuth2Token
	{
		public string access_token;
		public string refresh_token;
		public DateTime expires_at;

		/// <summary>
		/// Reads a token endpoint answer: access_token, refresh_token and expires_in (seconds).
		/// </summary>
		public OAuth2Token(JsonObject json)
		{
			Update(json);
		}

		public OAuth2Token(string accessToken, string refreshToken, DateTime expiresAt)
		{
			access_token = accessToken;
			refresh_token = refreshToken;
			expires_at = expiresAt;
		}

		public OAuth2Token(string accessToken, string refreshToken, int expiresIn)
			: this(accessToken, refreshToken, DateTime.Now.AddSeconds(expiresIn))
		{
		}

		/// <summary>
		/// A refresh answer without a refresh_token keeps the current one.
		/// </summary>
		internal void Update(JsonObject json)
		{
			object value;
			if (json.TryGetValue("access_token", out value))
				access_token = (string)value;
			if (json.TryGetValue("refresh_token", out value) && value != null)
				refresh_token = (string)value;
			expires_at = DateTime.Now;
			if (json.TryGetValue("expires_in", out value) && value != null)
				expires_at = DateTime.Now.AddSeconds(Convert.ToDouble(value));
		}
	}
}
