// Stand-in for UnityEngine's GL: nothing is drawn.
namespace UnityEngine {
	public sealed class GL {
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) {
		}

		public static void LoadPixelMatrix(float left, float right, float bottom, float top) {
		}

		public static void PushMatrix() {
		}

		public static void PopMatrix() {
		}
	}
}
