// Stand-in for UnityEngine's Handheld: a full-screen movie is only logged; the phone has no vibrator.
namespace UnityEngine {
	public static class Handheld {
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			Debug.Log("Handheld.PlayFullScreenMovie: " + path);
			return true;
		}

		public static void Vibrate() {
		}
	}
}
