// Stand-in for UnityEngine's Graphics: nothing is drawn.
namespace UnityEngine {
	public static class Graphics {
		public static void Blit(Texture source, RenderTexture dest) {
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat) {
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) {
		}
	}
}
