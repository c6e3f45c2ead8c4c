/*
 * Requests OAuth2 tokens and keeps the current one, which ApiService reads through Authorization
 * and CanRefresh. Both logins and refreshes build a grant form and go through RequestToken, which
 * adds the client credentials, then PostToken, which posts it on a coroutine. Login answers only
 * reach the caller, so the token is not stored until InitializeOAuthToken is given one.
 * RefreshToken lets concurrent 401s share a single refresh request, with refreshing and the two
 * waiting lists as the shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Talks to {URL_LOGIN}/oauth2/token with form-encoded grants that carry the client id and
	/// secret. Login answers go to the caller only, never to the HUD.
	/// </summary>
	public class AuthService : IAuthService
	{
		private readonly ILocaleConfiguration config;
		private readonly Bus bus;
		/// <summary>
		/// Null until InitializeOAuthToken; a refresh updates this object in place rather than
		/// replacing it.
		/// </summary>
		private OAuth2Token token;

		/// <summary>
		/// True from the start of a refresh request until its answer; the lists hold every waiting
		/// requester's callbacks, in arrival order.
		/// </summary>
		private bool refreshing;
		private readonly List<Action> whenRefreshed = new List<Action>();
		private readonly List<Action<int, JsonObject>> whenRefreshFailed = new List<Action<int, JsonObject>>();

		public AuthService(ILocaleConfiguration config, Bus bus)
		{
			this.config = config;
			this.bus = bus;
		}

		public void LoginWithUsernameAndPassword(string username, string password, Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			WWWForm form = new WWWForm();
			form.AddField("grant_type", "password");
			form.AddField("username", username);
			form.AddField("password", password);
			RequestToken(form, onSuccess, onError);
		}

		public void LoginWithGuest(Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			WWWForm form = new WWWForm();
			form.AddField("grant_type", "client_credentials");
			RequestToken(form, onSuccess, onError);
		}

		/// <summary>
		/// The token that requests carry from now on; null sends none.
		/// </summary>
		public void InitializeOAuthToken(OAuth2Token token)
		{
			this.token = token;
		}

		internal string Authorization {
			get {
				if (token == null || string.IsNullOrEmpty(token.access_token))
					return null;
				return "Bearer " + token.access_token;
			}
		}

		internal bool CanRefresh {
			get { return token != null && !string.IsNullOrEmpty(token.refresh_token); }
		}

		/// <summary>
		/// Requests that fail while a refresh runs wait for that same refresh. A refused refresh
		/// token (400 or 401) drops the waiting requests and publishes
		/// cmd://oauth2/refresh-token/expired-step-1, then cmd://oauth2/refresh-token/expired with
		/// the error body; any other failure goes to onFailed.
		/// </summary>
		internal void RefreshToken(Action onRefreshed, Action<int, JsonObject> onFailed)
		{
			whenRefreshed.Add(onRefreshed);
			whenRefreshFailed.Add(onFailed);
			// If two requests get a 401, the first starts the refresh and the second only queues
			// here; both are retried on success.
			if (refreshing)
				return;

			refreshing = true;
			// Captured so the answer updates the token that was sent, even if InitializeOAuthToken
			// replaces the field meanwhile; callers check CanRefresh first, as a null token would
			// throw below.
			OAuth2Token refreshed = token;
			WWWForm form = new WWWForm();
			form.AddField("grant_type", "refresh_token");
			form.AddField("refresh_token", refreshed.refresh_token);
			RequestToken(form, res => OnRefreshed(refreshed, res), OnRefreshFailed);
		}

		private void OnRefreshed(OAuth2Token refreshed, JsonObject res)
		{
			refreshed.Update(res);
			// Copied before EndRefresh clears the list; retries then run with refreshing false, so
			// a retry that gets another 401 starts a fresh refresh.
			List<Action> waiting = new List<Action>(whenRefreshed);
			EndRefresh();
			bus.Publish("cmd://oauth2/access-token/refreshed");
			foreach (Action retry in waiting)
				retry();
		}

		private void OnRefreshFailed(int code, JsonObject res)
		{
			List<Action<int, JsonObject>> waiting = new List<Action<int, JsonObject>>(whenRefreshFailed);
			EndRefresh();
			// On 400 or 401 the waiting failure callbacks are never called; the expired event's
			// body always has error and error_description keys, empty strings when missing.
			if (code == 400 || code == 401) {
				JsonObject error = res ?? new JsonObject();
				if (!error.ContainsKey("error"))
					error["error"] = string.Empty;
				if (!error.ContainsKey("error_description"))
					error["error_description"] = string.Empty;
				bus.Publish("cmd://oauth2/refresh-token/expired-step-1");
				bus.Publish("cmd://oauth2/refresh-token/expired", error);
				return;
			}
			foreach (Action<int, JsonObject> fail in waiting)
				fail(code, res);
		}

		private void EndRefresh()
		{
			refreshing = false;
			whenRefreshed.Clear();
			whenRefreshFailed.Clear();
		}

		private void RequestToken(WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			form.AddField("client_id", config.CLIENT_ID);
			form.AddField("client_secret", config.CLIENT_SECRET);
			// Trailing slashes are trimmed, so a base with or without one gives the same token
			// url.
			string url = config.URL_LOGIN.TrimEnd('/') + "/oauth2/token";
			CoroutineRunner.Run(PostToken(url, form, onSuccess, onError));
		}

		private IEnumerator PostToken(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError)
		{
			WWW www = WebRequests.Send(url, form, null);
			yield return www;

			int code = WebRequests.StatusCode(www);
			JsonObject body = WebRequests.JsonBody(www);
			// A success whose body is not a JSON object reaches onSuccess as an empty object; a
			// failure with no onError is dropped.
			if (WebRequests.IsSuccess(code)) {
				if (onSuccess != null)
					onSuccess(body ?? new JsonObject());
			} else if (onError != null) {
				onError(code, body);
			}
		}
	}
}
