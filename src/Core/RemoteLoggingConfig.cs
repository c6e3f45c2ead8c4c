using UnityEngine;

namespace Fenremex.Core {

	/// <summary>
	/// Sits on the remote logging prefab and keeps what the remote logger needs from the
	/// configuration: where to send and which device sends.
	/// </summary>
	public class RemoteLoggingConfig : MonoBehaviour {

		public string url;
		public string deviceId;

		public void Initialize(IConfiguration config) {
			url = config.RemoteLoggingUrl;
			deviceId = config.DeviceId;
		}
	}
}
