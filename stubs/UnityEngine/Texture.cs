// Stand-in for UnityEngine's Texture: base of textures, with a size.
namespace UnityEngine {
	public class Texture : Object {
		private int textureWidth;
		private int textureHeight;

		public virtual int width {
			get { return textureWidth; }
			set { textureWidth = value; }
		}

		public virtual int height {
			get { return textureHeight; }
			set { textureHeight = value; }
		}
	}
}
