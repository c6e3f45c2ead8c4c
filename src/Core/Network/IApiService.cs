using System;
using SimpleJson;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// JSON requests to the API. A url without a scheme is taken relative to the API base url.
	/// A failure goes to onError; without onError it is shown on the HUD's error panel, with Retry
	/// and Stop (the "Safest" services show it there in any case).
	/// </summary>
	public interface IApiService
	{
		void GET(string url, Action<JsonObject> onSuccess);
		void GET(string url, Action<JsonObject> onSuccess, Action<int, JsonObject> onError);
		void POST(string url, WWWForm form, Action<JsonObject> onSuccess);
		void POST(string url, WWWForm form, Action<JsonObject> onSuccess, Action<int, JsonObject> onError);
	}
}
