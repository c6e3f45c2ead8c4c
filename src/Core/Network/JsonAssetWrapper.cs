using SimpleJson;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Loads a JSON object: a GET, or a form-encoded POST when a form is given.
	/// </summary>
	public class JsonAssetWrapper : AssetWrapper
	{
		private JsonResponse response;

		/// <summary>
		/// Null when the body is not a JSON object.
		/// </summary>
		public JsonObject JsonResObj { get; private set; }

		/// <summary>
		/// method and cacheKey are accepted as callers pass them; the form alone decides between GET
		/// and POST, and nothing is cached.
		/// </summary>
		public void Init(string url, string method, WWWForm form, string cacheKey)
		{
			Init(url, method, form, cacheKey, null);
		}

		/// <summary>
		/// response is called once the answer is read.
		/// </summary>
		public void Init(string url, string method, WWWForm form, string cacheKey, JsonResponse response)
		{
			Init(url);
			this.form = form;
			this.response = response;
		}

		protected override void Read(WWW www)
		{
			JsonResObj = WebRequests.JsonBody(www);
		}

		protected override void OnLoaded()
		{
			if (response != null)
				response(this);
		}
	}
}
