// Stand-in for UnityEngine.UI's LayoutElement: layout sizes kept as values (-1 is unset); no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class LayoutElement : UIBehaviour {
		public virtual bool ignoreLayout { get; set; }
		public virtual float minWidth { get; set; } = -1f;
		public virtual float minHeight { get; set; } = -1f;
		public virtual float preferredWidth { get; set; } = -1f;
		public virtual float preferredHeight { get; set; } = -1f;
		public virtual float flexibleWidth { get; set; } = -1f;
		public virtual float flexibleHeight { get; set; } = -1f;
	}
}
