// Stand-in for UnityEngine's Sprite: an area of a texture, with its size in world units.
namespace UnityEngine {
	public sealed class Sprite : Object {
		private Texture2D spriteTexture;
		private Rect spriteRect;
		private Vector2 normalizedPivot;
		private float unitPixels;

		private Sprite() {
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return Create(texture, rect, pivot, 100f);
		}

		/// <summary>
		/// Accepts any rect without checking that it lies inside the texture, which Unity checks.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			Sprite sprite = new Sprite();
			sprite.spriteTexture = texture;
			sprite.spriteRect = rect;
			sprite.normalizedPivot = pivot;
			sprite.unitPixels = pixelsPerUnit;
			return sprite;
		}

		public Texture2D texture {
			get { return spriteTexture; }
		}

		public Rect rect {
			get { return spriteRect; }
		}

		public Bounds bounds {
			get {
				float w = spriteRect.width / unitPixels;
				float h = spriteRect.height / unitPixels;
				return new Bounds(new Vector3((0.5f - normalizedPivot.x) * w, (0.5f - normalizedPivot.y) * h, 0f), new Vector3(w, h, 0.2f));
			}
		}
	}
}
