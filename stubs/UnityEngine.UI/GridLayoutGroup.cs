// Stand-in for UnityEngine.UI's GridLayoutGroup: cell size, spacing and column count kept as values.
namespace UnityEngine.UI {
	public class GridLayoutGroup : LayoutGroup {
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public int constraintCount { get; set; } = 2;
	}
}
