// Stand-in for UnityEngine's Application: an Android player whose own folders lie under a run folder (FENREMEX_RUN_DIR, SetRunFolder, or run-data in the current directory) and whose streaming assets lie beside the program; OpenURL and Quit are recorded and logged.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Application {
		private static string runFolder;

		/// <summary>URLs passed to OpenURL since the last FrameLoop.Reset.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>True once Quit was called (until FrameLoop.Reset).</summary>
		public static bool QuitRequested { get; private set; }

		public static int targetFrameRate { get; set; } = -1;

		public static int loadedLevel {
			get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; }
		}

		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath {
			get { return Folder("persistent"); }
		}

		public static string dataPath {
			get { return Folder("data"); }
		}

		public static string streamingAssetsPath {
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static string temporaryCachePath {
			get { return Folder("cache"); }
		}

		/// <summary>Sets the folder that holds the app's folders (for tests); null goes back to the default.</summary>
		public static void SetRunFolder(string path) {
			runFolder = path;
		}

		internal static string RunFolder {
			get {
				if (!string.IsNullOrEmpty(runFolder)) return Path.GetFullPath(runFolder);
				string fromEnvironment = Environment.GetEnvironmentVariable("FENREMEX_RUN_DIR");
				if (!string.IsNullOrEmpty(fromEnvironment)) return Path.GetFullPath(fromEnvironment);
				return Path.Combine(Directory.GetCurrentDirectory(), "run-data");
			}
		}

		internal static string Folder(string name) {
			string path = Path.Combine(RunFolder, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static void OpenURL(string url) {
			OpenedURLs.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit() {
			QuitRequested = true;
			Debug.Log("Application.Quit");
		}

		public static void LoadLevel(int index) {
			SceneManagement.SceneManager.LoadScene(index);
		}

		internal static void ResetRecords() {
			OpenedURLs.Clear();
			QuitRequested = false;
		}
	}
}
