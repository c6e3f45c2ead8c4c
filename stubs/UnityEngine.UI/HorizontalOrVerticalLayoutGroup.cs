// Stand-in for UnityEngine.UI's HorizontalOrVerticalLayoutGroup: spacing and expansion kept as values.
namespace UnityEngine.UI {
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
	}
}
