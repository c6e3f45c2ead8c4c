// Stand-in for UnityEngine.UI's RawImage: shows a texture.
namespace UnityEngine.UI {
	public class RawImage : MaskableGraphic {
		public Texture texture { get; set; }

		public override Texture mainTexture {
			get { return texture; }
		}
	}
}
