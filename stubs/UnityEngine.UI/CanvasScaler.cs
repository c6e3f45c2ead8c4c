// Stand-in for UnityEngine.UI's CanvasScaler: keeps the reference resolution; the canvas is not rescaled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class CanvasScaler : UIBehaviour {
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
