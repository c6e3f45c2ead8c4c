// Stand-in for UnityEngine's FullScreenMovieScalingMode.
namespace UnityEngine {
	public enum FullScreenMovieScalingMode {
		AspectFit = 1
	}
}
