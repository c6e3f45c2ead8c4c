using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// What every request of this namespace shares: sending through WWW and reading the status
	/// code and the JSON body of the answer.
	/// </summary>
	internal static class WebRequests
	{
		/// <summary>
		/// A GET without a form, a form-encoded POST with one.
		/// </summary>
		public static WWW Send(string url, WWWForm form, string authorization)
		{
			Dictionary<string, string> headers = form != null ? form.headers : new Dictionary<string, string>();
			headers["User-Agent"] = AssetWrapper.UserAgent;
			if (authorization != null)
				headers["Authorization"] = authorization;
			return new WWW(url, form != null ? form.data : null, headers);
		}

		/// <summary>
		/// Read from the STATUS line of the answer; 0 when no answer arrived.
		/// </summary>
		public static int StatusCode(WWW www)
		{
			string status;
			if (www.responseHeaders != null && www.responseHeaders.TryGetValue("STATUS", out status)) {
				string[] parts = status.Split(' ');
				int code;
				if (parts.Length > 1 && int.TryParse(parts[1], out code))
					return code;
			}
			if (string.IsNullOrEmpty(www.error))
				return 200;
			int errorCode;
			if (www.error.Length >= 3 && int.TryParse(www.error.Substring(0, 3), out errorCode))
				return errorCode;
			return 0;
		}

		public static bool IsSuccess(int code)
		{
			return code >= 200 && code < 300;
		}

		/// <summary>
		/// Null when the body is empty or not a JSON object.
		/// </summary>
		public static JsonObject JsonBody(WWW www)
		{
			string text = www.text;
			if (string.IsNullOrEmpty(text))
				return null;
			try {
				return SimpleJSON.DeserializeObject(text) as JsonObject;
			} catch (Exception) {
				return null;
			}
		}
	}
}
