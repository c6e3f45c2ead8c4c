// Stand-in for UnityEngine.SceneManagement's Scene: a scene known to the stand-in SceneManager by name.
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; private set; }
		public int buildIndex { get; private set; }

		internal Scene(string name, int buildIndex) {
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public bool isLoaded {
			get { return name != null && SceneManager.IsLoaded(name); }
		}
	}
}
