using System;

namespace Fenremex.Core.Logging {

	/// <summary>
	/// A named logger: each call writes one line, "[LEVEL] name: message", to the engine's log.
	/// The message is a format string when arguments are given.
	/// </summary>
	public class SmartLogger {
		private readonly string name;

		private SmartLogger(string name) {
			this.name = name;
		}

		public static SmartLogger GetLogger<T>() {
			return GetLogger(typeof(T));
		}

		public static SmartLogger GetLogger(Type type) {
			return new SmartLogger(type.Name);
		}

		public static SmartLogger GetLogger(string name) {
			return new SmartLogger(name);
		}

		public void Debug(string format, params object[] args) {
			UnityEngine.Debug.Log(Line("DEBUG", format, args));
		}

		public void Info(string format, params object[] args) {
			UnityEngine.Debug.Log(Line("INFO", format, args));
		}

		public void Warning(string format, params object[] args) {
			UnityEngine.Debug.LogWarning(Line("WARNING", format, args));
		}

		public void Error(string format, params object[] args) {
			UnityEngine.Debug.LogError(Line("ERROR", format, args));
		}

		private string Line(string level, string format, object[] args) {
			string message = args == null || args.Length == 0 ? format : string.Format(format, args);
			return string.Format("[{0}] {1}: {2}", level, name, message);
		}
	}
}
