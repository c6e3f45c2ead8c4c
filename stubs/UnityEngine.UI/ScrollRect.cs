// Stand-in for UnityEngine.UI's ScrollRect: scroll settings and position kept as values; nothing scrolls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : UIBehaviour {
		public enum MovementType {
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2
		}

		public RectTransform content { get; set; }
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public Vector2 velocity { get; set; }
		public float verticalNormalizedPosition { get; set; }
	}
}
