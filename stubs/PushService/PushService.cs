// Stand-in for the push service that sends notifications to registered devices: a push sent to this device's token reaches the phone's push plug-in; a push to any other token is lost.
using SimpleJson;
using UnityEngine;

public static class PushService {
	public static void Send(string deviceToken, JsonObject payload) {
		if (deviceToken == null || deviceToken != PushPlugin.Token) {
			Debug.Log("PushService: no device registered with token " + deviceToken);
			return;
		}
		PushPlugin.Send("ReceivedRemoteNotification", payload);
	}
}
