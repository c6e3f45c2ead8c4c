namespace Fenremex.App.QuestionType_ColoringPicture {
    using System.Collections.Generic;
    using UnityEngine;
	using UnityEngine.EventSystems;

	// Library of functions useful for drawing
	public static class DrawingUtilities {

		// Converts the position of a screen event to a position in terms of canvas pixel coordinates
		public static Vector2 ConvertScreenToPixelCoordinates(Vector2 eventPos, Camera eventCamera, RectTransform rectTransform,
            int canvasWidth, int canvasHeight) {
            // var local point on the rect transform
            Vector2 localClickPos;
            // The local point is measured from the rect's pivot. The next step assumes that pivot
            // is at the centre.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventPos,
                eventCamera, out localClickPos);
            var texSize = new Vector2(canvasWidth, canvasHeight);

            return GetPixelCoordsFromLocalCoords(localClickPos, rectTransform, texSize);
        }

        /// <summary>
        /// Maps a centre-origin local point to texture pixels. In a 200x100 rect with a 1024x512
        /// texture, local (0,0) becomes (512,256). Points outside the rect map outside the texture.
        /// </summary>
        public static Vector2 GetPixelCoordsFromLocalCoords (Vector2 localClickPos, RectTransform rect, Vector2 texSize) {
            var pixelUV = localClickPos;
            pixelUV.x += rect.rect.width / 2;
            pixelUV.y += rect.rect.height / 2;

            return new Vector2((pixelUV.x / rect.rect.width) * texSize.x, (pixelUV.y / rect.rect.height) * texSize.y);
        }

        // Stack variables for smooth paint stroke
        // This fills in all missing pixels between two pixel coordinates
        public static void InterpolateBetweenPoints(Vector2 pixelCoord0, Vector2 pixelCoord1, float radiusThreshold, Stack<Vector2> points) {
			// Squared distance, so no square root is needed when comparing against the squared
			// radius.
			float dist = (pixelCoord1.x - pixelCoord0.x) * (pixelCoord1.x - pixelCoord0.x) +
						 (pixelCoord1.y - pixelCoord0.y) * (pixelCoord1.y - pixelCoord0.y);

			// Close enough to not fill in
			if (dist <= radiusThreshold * radiusThreshold) {
				// Ends the recursion. A radius of zero or less still stops once both points
				// coincide.
				return;
			}

			// Splits the segment at its midpoint and recurses on each half, so the depth grows
			// with log2 of length over radius. The stack holds the midpoints in depth-first order,
			// not along the stroke.
			Vector2 pixelCoord2 = new Vector2((pixelCoord0.x + pixelCoord1.x) / 2,
											  (pixelCoord0.y + pixelCoord1.y) / 2);
			points.Push(pixelCoord2);
			InterpolateBetweenPoints(pixelCoord0, pixelCoord2, radiusThreshold, points);
			InterpolateBetweenPoints(pixelCoord2, pixelCoord1, radiusThreshold, points);
		}
	}
}
