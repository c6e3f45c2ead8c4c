// Stand-in server: turns the site-relative urls and hrefs of an answer into absolute urls on the host the client reached.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class Urls {

		public static void MakeAbsolute(JsonNode node, string baseUrl) {
			JsonObject obj = node as JsonObject;
			if (obj != null) {
				foreach (KeyValuePair<string, JsonNode> pair in obj.ToList()) {
					if (IsUrlKey(pair.Key) && pair.Value is JsonValue) {
						string value;
						if (pair.Value.AsValue().TryGetValue(out value) && value.StartsWith("/")) obj[pair.Key] = baseUrl + value;
					} else if (pair.Value != null) {
						MakeAbsolute(pair.Value, baseUrl);
					}
				}
				return;
			}
			JsonArray array = node as JsonArray;
			if (array == null) return;
			foreach (JsonNode item in array) {
				if (item != null) MakeAbsolute(item, baseUrl);
			}
		}

		static bool IsUrlKey(string key) {
			return key == "href" || key.EndsWith("_url");
		}
	}
}
