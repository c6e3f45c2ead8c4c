// Stand-in for UnityEngine's Screen: a phone held upright, 1080 x 1920 pixels at 420 dpi.
namespace UnityEngine {
	public static class Screen {
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}

		public static float dpi {
			get { return 420f; }
		}
	}
}
