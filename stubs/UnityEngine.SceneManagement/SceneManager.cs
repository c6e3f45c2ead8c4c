// Stand-in for UnityEngine.SceneManagement's SceneManager: scenes are engine assets, so the start program or a test registers what each one builds; a load runs that build at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public class SceneManager {
		private static readonly List<string> registered = new List<string>();
		private static readonly Dictionary<string, Action> builds = new Dictionary<string, Action>();
		private static readonly List<string> loaded = new List<string>();

		/// <summary>
		/// Registers a scene of the build (its build index is the order of registration); build creates the
		/// scene's root objects each time the scene loads. Registering a name again replaces its build.
		/// </summary>
		public static void RegisterScene(string name, Action build) {
			if (!builds.ContainsKey(name))
				registered.Add(name);
			builds[name] = build;
		}

		/// <summary>
		/// An unregistered name loads as an empty scene.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Load(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= registered.Count) {
				Debug.LogError("Scene with build index " + sceneBuildIndex + " is not registered");
				return;
			}
			Load(registered[sceneBuildIndex], LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
			Load(sceneName, mode);
			return new AsyncOperation(true);
		}

		public static bool UnloadScene(string sceneName) {
			return loaded.Remove(sceneName);
		}

		public static Scene GetSceneByName(string name) {
			return loaded.Contains(name) ? new Scene(name, registered.IndexOf(name)) : new Scene();
		}

		/// <summary>
		/// The first of the loaded scenes: the one loaded last in Single mode while it stays loaded (for Application.loadedLevel).
		/// </summary>
		public static Scene GetActiveScene() {
			return loaded.Count > 0 ? new Scene(loaded[0], registered.IndexOf(loaded[0])) : new Scene();
		}

		internal static bool IsLoaded(string name) {
			return loaded.Contains(name);
		}

		private static void Load(string sceneName, LoadSceneMode mode) {
			if (mode == LoadSceneMode.Single)
				loaded.Clear();
			if (!loaded.Contains(sceneName))
				loaded.Add(sceneName);
			Action build;
			if (builds.TryGetValue(sceneName, out build) && build != null)
				build();
		}
	}
}
