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
	/// secret; with neither it sends no Authorization header. With errorsOnHUD every failure is
	/// also shown on the HUD, whose Stop aborts the open transactions.
	/// </summary>
	public class ApiService : IApiService
	{
		private readonly ScreenHUD screenHUD;
		private readonly ILocaleConfiguration config;
		private readonly AuthService bearer;
		private readonly bool basic;
		private readonly bool errorsOnHUD;

		public ApiService(ScreenHUD screenHUD, ILocaleConfiguration config, AuthService bearer, bool basic, bool errorsOnHUD)
		{
			this.screenHUD = screenHUD;
			this.config = config;
			this.bearer = bearer;
			this.basic = basic;
			this.errorsOnHUD = errorsOnHUD;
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
		/// onError hears of the failure when there is one; the HUD shows it with Retry and Stop
		/// when there is none, and always for the "Safest" services.
		/// </summary>
		private void Fail(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError, int code, JsonObject body)
		{
			if (onError != null)
				onError(code, body);
			if (onError == null || errorsOnHUD)
				screenHUD.ShowRequestError(code, body, () => CoroutineRunner.Run(Request(url, form, onSuccess, onError, true)));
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
