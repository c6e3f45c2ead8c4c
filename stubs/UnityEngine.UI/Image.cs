// Stand-in for UnityEngine.UI's Image: its sprite, and the texture drawn.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic {
		private Sprite overridden;

		public Sprite sprite { get; set; }

		public Sprite overrideSprite {
			get { return overridden != null ? overridden : sprite; }
			set { overridden = value; }
		}

		public override Texture mainTexture {
			get { return overrideSprite != null ? overrideSprite.texture : null; }
		}
	}
}
