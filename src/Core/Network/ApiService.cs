using System;
using System.Collections;
using System.Text;
using Fenremex.Core.i18n;
using SimpleJson;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// JSON requests to {URL_API}. With a bearer auth service it sends the OAuth2 access token and
	/// answers a 401 with one token refresh and one retry; with basic it sends the client id and
	/// secret; with neither it sends no Authorization header.
	/// </summary>
	public class ApiService : IApiService
	{
		private readonly ScreenHUD screenHUD;
		private readonly ILocaleConfiguration config;
		private readonly AuthService bearer;
		private readonly bool basic;

		public ApiService(ScreenHUD screenHUD, ILocaleConfiguration config, AuthService bearer, bool basic)
		{
			this.screenHUD = screenHUD;
			this.config = config;
			this.bearer = bearer;
			this.basic = basic;
		}

		public void GET(string url, Action<JsonObject> onSuccess)
		{
			GET(url, onSuccess, null);
		}

		public void GET(string url, Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			CoroutineRunner.Run(Request(Resolve(url), null, onSuccess, onError, true));
		}

		public void POST(string url, WWWForm form, Action<JsonObject> onSuccess)
		{
			POST(url, form, onSuccess, null);
		}

		public void POST(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			CoroutineRunner.Run(Request(Resolve(url), form, onSuccess, onError, true));
		}

		/// <summary>
		/// A 2xx answer whose body is not a JSON object reaches onSuccess as an empty object.
		/// </summary>
		private IEnumerator Request(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError, bool mayRefresh)
		{
			WWW www = WebRequests.Send(url, form, Authorization());
			yield return www;

			int code = WebRequests.StatusCode(www);
			JsonObject body = WebRequests.JsonBody(www);
			if (WebRequests.IsSuccess(code)) {
				if (onSuccess != null)
					onSuccess(body ?? new JsonObject());
				yield break;
			}

			if (code == 401 && mayRefresh && bearer != null && bearer.CanRefresh) {
				bearer.RefreshToken(
					() => CoroutineRunner.Run(Request(url, form, onSuccess, onError, false)),
					(refreshCode, refreshBody) => Fail(url, form, onSuccess, onError, refreshCode, refreshBody));
				yield break;
			}

			Fail(url, form, onSuccess, onError, code, body);
		}

		/// <summary>
		/// A 403 of type SidkForbidden (the child's school is closed) always goes to the HUD, which
		/// closes the session; any other failure goes to onError when there is one.
		/// </summary>
		private void Fail(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError, int code, JsonObject body)
		{
			if (onError != null && !IsSidkForbidden(code, body)) {
				onError(code, body);
				return;
			}
			screenHUD.ShowRequestError(code, body, () => CoroutineRunner.Run(Request(url, form, onSuccess, onError, true)));
		}

		private static bool IsSidkForbidden(int code, JsonObject body)
		{
			object error;
			if (code != 403 || body == null || !body.TryGetValue("error", out error) || !(error is JsonObject))
				return false;
			object type;
			return ((JsonObject)error).TryGetValue("type", out type) && (type as string) == "SidkForbidden";
		}

		private string Authorization()
		{
			if (bearer != null)
				return bearer.Authorization;
			if (basic)
				return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(config.CLIENT_ID + ":" + config.CLIENT_SECRET));
			return null;
		}

		private string Resolve(string url)
		{
			if (url.Contains("://"))
				return url;
			string baseUrl = config.URL_API.TrimEnd('/');
			return url.StartsWith("/") ? baseUrl + url : baseUrl + "/" + url;
		}
	}
}
