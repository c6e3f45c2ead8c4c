using System;
using SimpleJson;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Logs in at the OAuth2 token endpoint and keeps the token that the "SafestOAuth2" API
	/// service sends.
	/// </summary>
	public interface IAuthService
	{
		void LoginWithUsernameAndPassword(string username, string password, Action<JsonObject> onSuccess, Action<int, JsonObject> onError);
		void LoginWithGuest(Action<JsonObject> onSuccess, Action<int, JsonObject> onError);
		void InitializeOAuthToken(OAuth2Token token);
	}
}
