// Stand-in for UnityEngine.UI's LayoutGroup: padding and alignment kept as values; children are not arranged.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class LayoutGroup : UIBehaviour {
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
	}
}
