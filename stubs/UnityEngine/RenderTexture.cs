// Stand-in for UnityEngine's RenderTexture: a sized holder; nothing is rendered into it.
namespace UnityEngine {
	public class RenderTexture : Texture {
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32) {
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
			this.width = width;
			this.height = height;
		}

		public static RenderTexture GetTemporary(int width, int height) {
			return new RenderTexture(width, height, 0);
		}

		public static void ReleaseTemporary(RenderTexture temp) {
		}
	}
}
