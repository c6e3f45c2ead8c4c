// Stand-in for UnityEngine.UI's MaskableGraphic.
namespace UnityEngine.UI {
	public abstract class MaskableGraphic : Graphic {
	}
}
