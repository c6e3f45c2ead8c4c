using UnityEngine;

namespace Fenremex.App.Arcade
{
	/// <summary>
	/// Pinch zoom and pan of a RectTransform, driven by the caller once per frame while two
	/// touches are down. The scale changes by zoomSpeed per pixel the fingers move apart or
	/// together, within minZoom..maxZoom; the target follows the midpoint of the two fingers.
	/// </summary>
	public class ZoomHelper
	{
		/// <summary>
		/// False makes the next ZoomUnzoomMove start a new pinch: it moves the pivot under the
		/// fingers' midpoint, so the zoom grows around that point, and records the touches.
		/// </summary>
		public bool isCenterPivotInitialized;

		RectTransform target;
		float minZoom;
		float maxZoom;
		Camera camera;
		float zoomSpeed;

		Vector2 lastTouch1;
		Vector2 lastTouch2;

		public ZoomHelper(RectTransform target, float minZoom, float maxZoom, Camera camera, float zoomSpeed)
		{
			this.target = target;
			this.minZoom = minZoom;
			this.maxZoom = maxZoom;
			this.camera = camera;
			this.zoomSpeed = zoomSpeed;
		}

		public void ZoomUnzoomMove()
		{
			Vector2 touch1 = Input.GetTouch(0).position;
			Vector2 touch2 = Input.GetTouch(1).position;

			if (!isCenterPivotInitialized)
			{
				SetPivotAt(Midpoint(touch1, touch2));
				isCenterPivotInitialized = true;
			}
			else
			{
				float scale = target.localScale.x + (Vector2.Distance(touch1, touch2) - Vector2.Distance(lastTouch1, lastTouch2)) * zoomSpeed;
				scale = Mathf.Clamp(scale, minZoom, maxZoom);
				target.localScale = new Vector3(scale, scale, 1);

				Vector2 from = ParentPoint(Midpoint(lastTouch1, lastTouch2));
				Vector2 to = ParentPoint(Midpoint(touch1, touch2));
				target.anchoredPosition = target.anchoredPosition + (to - from);
			}

			lastTouch1 = touch1;
			lastTouch2 = touch2;
		}

		/// <summary>
		/// Moves the pivot to the given screen point and shifts the target back by the same
		/// amount, so nothing moves on screen.
		/// </summary>
		void SetPivotAt(Vector2 screenPoint)
		{
			Vector2 local;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(target, screenPoint, camera, out local);

			Rect rect = target.rect;
			Vector2 pivotShift = new Vector2(local.x / rect.width, local.y / rect.height);
			float scale = target.localScale.x;

			target.pivot = target.pivot + pivotShift;
			target.anchoredPosition = target.anchoredPosition + new Vector2(local.x * scale, local.y * scale);
		}

		Vector2 ParentPoint(Vector2 screenPoint)
		{
			Vector2 local;
			RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)target.parent, screenPoint, camera, out local);
			return local;
		}

		static Vector2 Midpoint(Vector2 a, Vector2 b)
		{
			return new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2);
		}
	}
}
