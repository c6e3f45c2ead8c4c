// Stand-in for UnityEngine's Canvas: holds its settings; nothing is laid out or drawn.
namespace UnityEngine {
	public sealed class Canvas : Behaviour {
		public float scaleFactor { get; set; } = 1f;
		public bool pixelPerfect { get; set; }

		public static void ForceUpdateCanvases() {
		}
	}
}
