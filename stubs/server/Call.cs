// Stand-in server: one HTTP request as the handlers see it (path, query, form, caller) and the answer they set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Fenremex.Server {

	public sealed class Call {
		public string Method;
		public string Path;
		public Match Match;
		public Dictionary<string, string> Query;
		public Dictionary<string, string> Form;
		public string BaseUrl;
		public User User;
		public int Status = 200;
		public JsonNode Body = new JsonObject();

		HttpListenerRequest request;
		Store store;

		public Call(HttpListenerContext context, Store store) {
			this.store = store;
			request = context.Request;
			Method = request.HttpMethod;
			Path = request.Url.AbsolutePath;
			BaseUrl = "http://" + (request.Headers["Host"] ?? request.Url.Authority);
			Query = ParseUrlEncoded(request.Url.Query.TrimStart('?'));
			Form = ReadForm(request);
		}

		public string Group(int i) {
			return Match.Groups[i].Value;
		}

		public string Url(string path) {
			if (string.IsNullOrEmpty(path) || path.StartsWith("http")) return path;
			return BaseUrl + path;
		}

		public string Api(string path) {
			return BaseUrl + "/api" + path;
		}

		public string Field(string name) {
			string value;
			if (Form.TryGetValue(name, out value)) return value;
			if (Query.TryGetValue(name, out value)) return value;
			return null;
		}

		public string Required(string name) {
			string value = Field(name);
			if (string.IsNullOrEmpty(value)) throw new Refusal(400, "MissingField", name + " is required");
			return value;
		}

		public void Reply(JsonNode body) {
			Status = 200;
			Body = body;
		}

		public void CheckAccess(Access access) {
			if (access == Access.Open) return;
			string header = request.Headers["Authorization"] ?? string.Empty;
			if (access == Access.Client) {
				string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Store.ClientId + ":" + Store.ClientSecret));
				if (header != expected) throw Refusal.OAuth(401, "invalid_client", "client credentials missing or wrong");
				return;
			}
			if (!header.StartsWith("Bearer ")) throw Refusal.OAuth(401, "invalid_token", "no access token");
			User = store.UserByAccessToken(header.Substring(7).Trim());
			if (User == null) throw Refusal.OAuth(401, "invalid_token", "access token unknown or expired");
			if (access == Access.User && User.school_closed) throw new Refusal(403, "SidkForbidden", "the school is closed at this hour");
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request) {
			if (!request.HasEntityBody) return new Dictionary<string, string>();
			string contentType = request.ContentType ?? string.Empty;
			Encoding encoding = Encoding.UTF8;
			string text;
			using (StreamReader reader = new StreamReader(request.InputStream, encoding)) {
				text = reader.ReadToEnd();
			}
			if (contentType.StartsWith("multipart/form-data")) return ParseMultipart(text, contentType);
			return ParseUrlEncoded(text);
		}

		static Dictionary<string, string> ParseUrlEncoded(string text) {
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				fields[Unescape(key)] = Unescape(value);
			}
			return fields;
		}

		static string Unescape(string text) {
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}

		static Dictionary<string, string> ParseMultipart(string text, string contentType) {
			Dictionary<string, string> fields = new Dictionary<string, string>();
			Match boundaryMatch = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?");
			if (!boundaryMatch.Success) return fields;
			string boundary = "--" + boundaryMatch.Groups[1].Value;
			foreach (string part in text.Split(boundary)) {
				int split = part.IndexOf("\r\n\r\n");
				if (split < 0) continue;
				Match name = Regex.Match(part.Substring(0, split), "name=\"([^\"]*)\"");
				if (!name.Success) continue;
				string value = part.Substring(split + 4);
				if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
				fields[name.Groups[1].Value] = value;
			}
			return fields;
		}
	}
}
