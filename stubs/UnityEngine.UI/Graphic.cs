// Stand-in for UnityEngine.UI's Graphic: colour and raycast flag kept as values; no mesh is built or drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class Graphic : UIBehaviour {
		public virtual Color color { get; set; } = Color.white;
		public virtual bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}

		public Canvas canvas {
			get { return GetComponentInParent<Canvas>(); }
		}

		public virtual Texture mainTexture {
			get { return null; }
		}

		protected virtual void OnPopulateMesh(VertexHelper vh) {
			vh.Clear();
		}
	}
}
