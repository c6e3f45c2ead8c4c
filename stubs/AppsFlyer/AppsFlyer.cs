// Stand-in for the global class AppsFlyer (its older static API): nothing is tracked, so every call does nothing.
using UnityEngine;

public class AppsFlyer : MonoBehaviour {
	public static void setIsDebug(bool shouldEnable) {
	}

	public static void setAppsFlyerKey(string key) {
	}

	public static void setAppID(string appleAppId) {
	}

	public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod) {
	}

	public static void setGCMProjectNumber(string googleGCMNumber) {
	}
}
