// Stand-in server: a request the server refuses, with the status and the JSON body the client reads.
using System;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public sealed class Refusal : Exception {
		public int status;
		public JsonNode body;

		public Refusal(int status, string type, string message) : base(message) {
			this.status = status;
			body = ErrorBody(type, message);
		}

		public Refusal(int status, JsonNode body) : base(body.ToJsonString()) {
			this.status = status;
			this.body = body;
		}

		public static Refusal OAuth(int status, string error, string description) {
			return new Refusal(status, new JsonObject { ["error"] = error, ["error_description"] = description });
		}

		public static JsonObject ErrorBody(string type, string message) {
			return new JsonObject { ["error"] = new JsonObject { ["type"] = type, ["message"] = message } };
		}
	}
}
