// Stand-in for UnityEngine's AssetBundle: no bundle is ever loaded, so it holds no scenes.
namespace UnityEngine {
	public class AssetBundle : Object {
		public string[] GetAllScenePaths() {
			return new string[0];
		}
	}
}
