/*
 * Builds the app configuration once, in the constructor, and exposes it through read-only
 * properties. Fixed version and build values come first; then an optional JSON resource may
 * override the staging flag and remote logging URL. Finally a device id, kept in PlayerPrefs, is
 * turned into a short URL-friendly form and combined into a user-agent string.
 */
using System;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using UnityEngine;

using SimpleJson;

namespace Fenremex.TheApp {

	public class ConfigurationImpl : IConfiguration {
		private string version;
		private int buildNumber;
		private bool isStaging;

		private string deviceOS;
		private string deviceType;
		private string deviceId;
		private string deviceId_b64;
		private string userAgent;

		// Remote Logging
		private string remoteLoggingUrl;

		public ConfigurationImpl(bool isTablet) {

			// hard-coded variables
			version = "2.2.0";
			buildNumber = 643;
			isStaging = false;
			remoteLoggingUrl = string.Empty;

			// Runs after the defaults are set, so any key present in the override file wins.
			CheckConfigFile();

			deviceOS = SystemInfo.operatingSystem;
			deviceType = isTablet ? "tablet" : "phone";

			// The id is generated on first launch only; later launches reuse the stored value.
			deviceId = PlayerPrefs.GetString("DeviceId", string.Empty);
			if (string.IsNullOrEmpty(deviceId)) {
				deviceId = Guid.NewGuid().ToString();
				PlayerPrefs.SetString("DeviceId", deviceId);
			}
			// convert device-id UUID into short string
			var guid = new Guid(deviceId);
			// A 16-byte GUID encodes to 24 base64 characters. '+' and '/' are swapped for URL-safe
			// characters, and the first 8 characters, covering the first 6 bytes, are kept.
			deviceId_b64 = Convert.ToBase64String(guid.ToByteArray())
										// UNITAB-3741 We need the device ID to be URL friendly.
										.Replace("+", "-")
										.Replace("/", "_")
										.Substring(0, 8);

			userAgent = string.Format("Arcade {0} {1}/{2}; Unitab {3}; OS: {4}; Device: {5}", new object [] { deviceType, version, buildNumber, version, deviceOS, SystemInfo.deviceModel });
		}

		public string Version { get { return version; } }
		public int BuildNumber { get { return buildNumber; } }
		public bool IsStaging { get { return isStaging; }}
		public string DeviceOS { get { return deviceOS; } }
		public string DeviceType { get { return deviceType; } }
		public string DeviceId { get { return deviceId; } }
		public string DeviceId_b64 { get { return deviceId_b64; } }
		public string UserAgent { get { return userAgent; } }

		// Remote Logging
		public string RemoteLoggingUrl { get { return remoteLoggingUrl;} }

		private void CheckConfigFile() {
			// With no asset, "{}" parses to an empty object, so neither key applies and the
			// defaults stay.
			string configurationOverrideContents = "{}";
			var configurationOverrideAsset = Resources.Load("LocaleConfigurationOverride") as TextAsset;
			if(configurationOverrideAsset != null) {
				configurationOverrideContents = configurationOverrideAsset.text;
			}

			var config = SimpleJSON.DeserializeObject(configurationOverrideContents) as JsonObject;
			if(config.ContainsKey("IS_STAGING")) {
				// The value is turned into text and parsed; any text other than true or false
				// throws here.
				isStaging = bool.Parse(config["IS_STAGING"].ToString());
			}

			if(config.ContainsKey("REMOTE_LOGGING_URL")) {
				remoteLoggingUrl = (string) config["REMOTE_LOGGING_URL"];
			}
		}
	}
}
