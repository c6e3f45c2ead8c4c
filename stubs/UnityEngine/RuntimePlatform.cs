// Stand-in for UnityEngine's RuntimePlatform: the platforms src checks for.
namespace UnityEngine {
	public enum RuntimePlatform {
		Android = 11
	}
}
