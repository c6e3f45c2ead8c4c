// Stand-in for UnityEngine's Debug: log lines written to the console; drawing calls do nothing.
using System;

namespace UnityEngine {
	public sealed class Debug {
		/// <summary>
		/// Always false here; Unity gives true in the Editor and development builds.
		/// </summary>
		public static bool isDebugBuild {
			get { return false; }
		}

		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args) {
			Console.WriteLine(format, args);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine("Exception: " + exception);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}
}
