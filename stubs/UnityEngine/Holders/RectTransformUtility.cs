// Stand-in for UnityEngine's RectTransformUtility: with no camera a screen point is a world point of an overlay canvas; with one, it is unprojected at the rect's depth.
namespace UnityEngine {
	public static class RectTransformUtility {
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
			worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, cam.WorldToScreenPoint(rect.position).z));
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			Vector3 worldPoint;
			ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint);
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}

		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) {
			return rectTransform.rect;
		}
	}
}
