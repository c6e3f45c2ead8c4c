// Stand-in for UnityEngine's FullScreenMovieControlMode.
namespace UnityEngine {
	public enum FullScreenMovieControlMode {
		Full = 0
	}
}
