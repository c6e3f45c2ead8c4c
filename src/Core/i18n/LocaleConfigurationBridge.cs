using System;
using System.IO;
using Fenremex.Core.IOC;
using SimpleJson;

namespace Fenremex.Core.i18n {

	/// <summary>
	/// Reads the server endpoints and client credentials from LocaleSettings.json beside the
	/// program. When the environment variable FENREMEX_SERVER is set (e.g. http://127.0.0.1:9000),
	/// it replaces the scheme, host and port of the four URLs; the websocket URL keeps ws/wss.
	/// </summary>
	public class LocaleConfigurationBridge : ILocaleConfiguration {

		public const string kSettingsFile = "LocaleSettings.json";
		public const string kServerVariable = "FENREMEX_SERVER";

		JsonObject settings;
		string server;

		[Inject]
		public LocaleConfigurationBridge() {
			string path = Path.Combine(AppContext.BaseDirectory, kSettingsFile);
			settings = (JsonObject)SimpleJSON.DeserializeObject(File.ReadAllText(path));
			server = System.Environment.GetEnvironmentVariable(kServerVariable);
		}

		public string URL_LOGIN { get { return Url("URL_LOGIN", false); } }
		public string URL_API { get { return Url("URL_API", false); } }
		public string URL_WSS { get { return Url("URL_WSS", true); } }
		public string URL_TEST_DATA { get { return Url("URL_TEST_DATA", false); } }
		public string CLIENT_ID { get { return (string)settings["CLIENT_ID"]; } }
		public string CLIENT_SECRET { get { return (string)settings["CLIENT_SECRET"]; } }
		public string PUSH_CHANNEL { get { return (string)settings["PUSH_CHANNEL"]; } }
		public string USER_FILE_EXTENSION { get { return (string)settings["USER_FILE_EXTENSION"]; } }

		string Url(string name, bool socket) {
			string url = (string)settings[name];
			if (string.IsNullOrEmpty(server)) {
				return url;
			}

			Uri serverUri = new Uri(server);
			string scheme = serverUri.Scheme;
			if (socket) {
				scheme = scheme == "https" ? "wss" : "ws";
			}
			return scheme + "://" + serverUri.Authority + new Uri(url).PathAndQuery;
		}
	}
}
