// Stand-in for the global class AppsFlyer (its older static API): nothing is tracked; it keeps the key, app id and conversion-data receiver the app set it up with.
using UnityEngine;

public class AppsFlyer : MonoBehaviour {
	public static string DevKey { get; private set; }
	public static string AppId { get; private set; }
	public static string ConversionDataReceiver { get; private set; }

	public static void setIsDebug(bool shouldEnable) {
	}

	public static void setAppsFlyerKey(string key) {
		DevKey = key;
	}

	public static void setAppID(string appleAppId) {
		AppId = appleAppId;
	}

	public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod) {
		ConversionDataReceiver = callbackObject;
	}

	public static void setGCMProjectNumber(string googleGCMNumber) {
	}
}
