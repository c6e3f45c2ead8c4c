using UnityEngine;

namespace Fenremex.App.QuestionType_Puzzle {

	public partial class PuzzleItem {

		/// <summary>
		/// World-space corners of what a drag moves: this piece's quad alone while it is loose,
		/// or every quad of its group, since the group is dragged as one.
		/// </summary>
		private void GetBounds(out Vector2 min, out Vector2 max) {
			min = new Vector2(float.MaxValue, float.MaxValue);
			max = new Vector2(float.MinValue, float.MinValue);

			if (groupId == 0 || PiecesList == null) {
				AddToBounds(this, ref min, ref max);
				return;
			}
			foreach (var item in PiecesList) {
				if (item.groupId == groupId) {
					AddToBounds(item, ref min, ref max);
				}
			}
		}

		private static void AddToBounds(PuzzleItem item, ref Vector2 min, ref Vector2 max) {
			RectTransform rect = item.MyRectTransform;
			// The quad is scaled through localScale, so its corners come from the rect taken to
			// world space, the same way the table's corners are.
			Vector3 a = rect.TransformPoint(rect.rect.min);
			Vector3 b = rect.TransformPoint(rect.rect.max);

			min.x = Mathf.Min(min.x, Mathf.Min(a.x, b.x));
			min.y = Mathf.Min(min.y, Mathf.Min(a.y, b.y));
			max.x = Mathf.Max(max.x, Mathf.Max(a.x, b.x));
			max.y = Mathf.Max(max.y, Mathf.Max(a.y, b.y));
		}
	}
}
