// Stand-in for UnityEngine's SystemInfo: the stand-in Android phone.
namespace UnityEngine {
	public static class SystemInfo {
		public static string operatingSystem {
			get { return "Android OS 8.1.0 / API-27"; }
		}

		public static string deviceModel {
			get { return "Stand-in Phone"; }
		}
	}
}
