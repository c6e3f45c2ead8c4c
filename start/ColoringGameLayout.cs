using UnityEngine;

using Fenremex.App.QuestionType_ColoringPicture;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the colouring game prefab's references: the tool rects are the bucket, brush and eraser
	/// themselves, which paint on the game's own drawing canvas and render texture canvas.
	/// </summary>
	public class ColoringGameLayout : MonoBehaviour {
		void Awake() {
			ColoringGame game = GetComponent<ColoringGame>();
			game.bucketToolRect = (RectTransform)game.bucketTool.transform;
			game.brushToolRect = (RectTransform)game.brushTool.transform;
			game.eraserToolRect = (RectTransform)game.eraserTool.transform;
			game.bucketTool.drawingCanvas = game.drawingCanvas;
			foreach (BrushTool brush in new BrushTool[] { game.brushTool, game.eraserTool }) {
				brush.drawingCanvas = game.drawingCanvas;
				brush.renderTextureCanvas = game.renderTexCanvas;
			}
		}
	}
}
