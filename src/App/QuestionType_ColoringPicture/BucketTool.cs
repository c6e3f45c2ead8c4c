/*
 * Flood-fills the drawing canvas's Texture2D with the current color at the point the player taps.
 * The screen position is turned into pixel coordinates, and the injected FloodFillAlgorithm
 * reports completion through a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.Core;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class BucketTool : Tool, IPointerClickHandler {
		[Inject]
		FloodFillAlgorithm algorithm;

		private RectTransform rectTransform;

		private bool isFloodFilling = false;

		protected override void AfterAwake() {
			rectTransform = GetComponent<RectTransform> ();
		}

		#region IPointerClickHandler implementation

		public void OnPointerClick (PointerEventData eventData) {
			// Taps that arrive while a fill is still running are ignored until the completion
			// callback clears the flag.
			if (isFloodFilling) {
				return;
			}

			isFloodFilling = true;

			Vector2 pt = DrawingUtilities.ConvertScreenToPixelCoordinates (
				eventData.position, eventData.enterEventCamera, rectTransform, drawingCanvas.texture.width, drawingCanvas.texture.height);

			// ColoringGame copies the render texture into this Texture2D when the bucket is
			// chosen, so the fill works on what was already painted.
			algorithm.FloodFillAtPoint ((int)pt.x, (int)pt.y, drawingCanvas.texture as Texture2D, curColor, delegate {
				isFloodFilling = false;
			});
		}

		#endregion
	}
}
