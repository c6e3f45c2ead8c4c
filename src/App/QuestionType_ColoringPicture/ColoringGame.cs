/*
 * Runs a coloring-picture question. It holds a stencil layer with the question image, a Texture2D
 * canvas that the bucket fills, and a RenderTexture canvas that the brush and eraser paint on.
 * Switching between the bucket and the other tools copies pixels between the two canvases so work
 * carries over. Bus commands from the palette, tool buttons and button panel drive it. ApplyModel
 * must run before InitializeDrawingPanel, because the latter reads the RectTransform and question
 * sprite that ApplyModel stores.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Arcade;
using Fenremex.App.UI;
using Fenremex.App.Mission;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class ColoringGame : MonoBehaviourV2, IMissionScreen {
		private MissionContext context;

		public Color color;
		public Tools tool;

		public GameObject stencilCanvasGO;
		public RawImage stencilCanvas;
		public RawImage drawingCanvas;
		public RawImage renderTexCanvas;

		public RectTransform drawingPanel;
		public RectTransform zoomablePanelRect;

		public RectTransform brushToolRect;
		public RectTransform bucketToolRect;
		public RectTransform eraserToolRect;

		public Sprite brushToolImg;
		public Sprite eraserToolImg;
		public Sprite bucketToolImg;

		public BrushTool brushTool;
		public EraserTool eraserTool;
		public BucketTool bucketTool;

		public GameObject brushToolBtnContainer;
		public GameObject bucketToolBtnContainer;
		public GameObject eraserToolBtnContainer;
		public GameObject activeToolBtnContainer;
		public GameObject overlayPanel;

		[InjectComponent("BrushToolButton")]
		ActionButtonIcon brushToolButton;

		[InjectComponent("EraserToolButton")]
		ActionButtonIcon eraserToolButton;

		[InjectComponent("BucketToolButton")]
		ActionButtonIcon bucketToolButton;

		[InjectComponent("ActiveToolButtonContainer")]
		ActionButtonIcon activeToolButton;

		private Texture2D stencilTex;
		private RectTransform rectTransform;
		private ZoomHelper zoomablePanel;

		private Sprite activeToolImg;
		private Sprite questionImg;

		private bool isFreedraw;

		public enum Tools {
			BRUSH,
			ERASER,
			BUCKET
		}

		#region Unity methods

		private void Update () {

		}

		/// <summary>
		/// Holds the multi-touch setting found on enable, so OnDisable can put it back once this
		/// screen is no longer active.
		/// </summary>
		bool PreviousMultiTouchState;

		protected override void OnEnable () {
			base.OnEnable ();

			PreviousMultiTouchState = Input.multiTouchEnabled;
			Input.multiTouchEnabled = true;
		}

		protected override void OnDisable () {
			base.OnDisable ();

			Input.multiTouchEnabled = PreviousMultiTouchState;
		}

		#endregion

		#region Subscribers

		[Subscribe("cmd://coloring-picture-question/color-select")]
		public void OnColorChanged (ColorButton colorBtn) {
			SetColor (colorBtn.color);
		}

		[Subscribe("cmd://coloring-picture-question/brush-tool")]
		public void OnBrushToolSelected() {
			ActivateTool (Tools.BRUSH);
			DisplayToolMenu (false);
		}

		[Subscribe("cmd://coloring-picture-question/eraser-tool")]
		public void OnEraserToolSelected() {
			ActivateTool (Tools.ERASER);
			DisplayToolMenu (false);
		}

		[Subscribe("cmd://coloring-picture-question/bucket-tool")]
		public void OnBucketToolSelected() {
			ActivateTool (Tools.BUCKET);
			DisplayToolMenu (false);
		}

		[Subscribe("cmd://coloring-picture-question/show-hide-hint")]
		public void OnHintClicked() {
			// Outside freedraw the stencil is already the drawing texture, so there is no separate
			// hint to toggle.
			if (!isFreedraw) {
				return;
			}

			bool active = stencilCanvasGO.activeInHierarchy;
			stencilCanvasGO.SetActive (!active);
		}

		[Subscribe("cmd://coloring-picture-question/open-tool-menu")]
		public void OnOpenToolMenu() {
			DisplayToolMenu (true);
		}

		[Subscribe("cmd://coloring-picture-question/clicked-tool-overlay")]
		public void OnClickedToolOverlay() {
			DisplayToolMenu (false);
		}

		[Subscribe("cmd://coloring-picture-question/clear-canvas")]
		public void OnClearCanvas () {
			// The old Texture2D is destroyed because ReInitializeDrawingCanvas makes a new copy
			// and the old one would otherwise stay in memory.
			GameObject.Destroy (drawingCanvas.texture);
			drawingCanvas.texture = null;

			TextureUtilities.ClearRenderTexture(renderTexCanvas.texture as RenderTexture);

			ReInitializeDrawingCanvas ();
		}

		[Subscribe("cmd://coloring-picture-question/next")]
		public void OnNext() {
			context.AnswerAndNext (true);
		}
		#endregion
		#region API Methods


		public void ApplyModel (object data, MissionContext context) {
			this.context = context;

			// The cast throws if data is not a ColoringPictureModel.
			var model = (ColoringPictureModel)data;

			// Freedraw starts from a blank canvas with the picture only as a hint. Other pictures
			// start from a copy of the picture, which is then colored in.
			isFreedraw = model.display_type.Equals ("freedraw");
			stencilCanvasGO.SetActive (false);

			questionImg = model.image_url_sprite;

			DisplayToolMenu (false);

			brushToolButton.ApplyModel (new ButtonModel {
				image = brushToolImg,
				command = "cmd://coloring-picture-question/brush-tool"
			});
			eraserToolButton.ApplyModel (new ButtonModel {
				image = eraserToolImg,
				command = "cmd://coloring-picture-question/eraser-tool"
			});
			bucketToolButton.ApplyModel (new ButtonModel {
				image = bucketToolImg,
				command = "cmd://coloring-picture-question/bucket-tool"
			});

			activeToolButton.ApplyModel (new ButtonModel {
				image = activeToolImg,
				command = "cmd://coloring-picture-question/open-tool-menu"
			});

			// Each new model starts with the brush tool and the tool menu closed.
			OnBrushToolSelected ();

			// Stored here for InitializeDrawingPanel, which sizes every texture from this rect.
			rectTransform = GetComponent<RectTransform> ();

			overlayPanel.SetActive (false);
		}

		/// <summary>
		/// Builds the stencil, drawing and render textures at the screen's size, cut to whole
		/// pixels (800.6 by 600.2 gives 800 by 600). Calling it again for a new picture replaces
		/// the stencil and drawing textures but keeps the existing render texture and only clears
		/// it.
		/// </summary>
		public void InitializeDrawingPanel() {
			int width;
			int height;

			Rect rect = rectTransform.rect;
			width = (int)rect.width;
			height = (int)rectTransform.rect.height;

			// The stencil is built for each picture and reused for every later clear.
			if (stencilTex != null) {
				GameObject.Destroy (stencilTex);
			}
			stencilTex = TextureUtilities.GetTransparentTexture (width, height, TextureFormat.ARGB32);

			TextureUtilities.StampImageOntoTexture (questionImg, stencilTex);

			stencilCanvas.texture = stencilTex;

			if (drawingCanvas.texture != null) {
				GameObject.Destroy (drawingCanvas.texture);
				drawingCanvas.texture = null;
			}

			// In freedraw the drawing texture stays null; the bucket button is hidden in that
			// mode, so nothing needs a Texture2D.
			if (!isFreedraw) {
				drawingCanvas.texture = (Texture2D)GameObject.Instantiate (stencilTex);
			}
				
			if (renderTexCanvas.texture == null) {
				renderTexCanvas.texture = new RenderTexture (width, height, 32, RenderTextureFormat.ARGB32);
			}
			// The render texture is cleared before the picture is copied in, so strokes from a
			// previous picture do not remain.
			TextureUtilities.ClearRenderTexture(renderTexCanvas.texture as RenderTexture);

			if (!isFreedraw) {
				Graphics.Blit (drawingCanvas.texture, renderTexCanvas.texture as RenderTexture);
			}
		}

		/// <summary>
		/// Every tool gets the new color, so switching tools keeps the chosen color.
		/// </summary>
		public void SetColor(Color color) {
			this.color = color;
			bucketTool.curColor = color;
			brushTool.curColor = color;
			eraserTool.curColor = color;
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Restores the starting state after a clear: a fresh copy of the stencil pushed into the
		/// render texture, or an empty render texture in freedraw.
		/// </summary>
		private void ReInitializeDrawingCanvas() {
			if (!isFreedraw) {
				drawingCanvas.texture = (Texture2D)GameObject.Instantiate (stencilTex);

				Graphics.Blit (drawingCanvas.texture, renderTexCanvas.texture as RenderTexture);
			} else {
				TextureUtilities.ClearRenderTexture (renderTexCanvas.texture as RenderTexture);
			}
		}

		/// <summary>
		/// An open menu shows the overlay and the tool choices and hides the active-tool button; a
		/// closed menu does the reverse. The bucket choice is left out in freedraw.
		/// </summary>
		private void DisplayToolMenu(bool display) {
			overlayPanel.SetActive (display);

			brushToolBtnContainer.SetActive (display);
			eraserToolBtnContainer.SetActive (display);
			bucketToolBtnContainer.SetActive (display && !isFreedraw);

			activeToolBtnContainer.SetActive (!display);
		}

		/// <summary>
		/// Brush and eraser share the render texture, so switching between those two copies
		/// nothing; only crossing to or from the bucket moves pixels.
		/// </summary>
		private void ActivateTool(Tools newTool) {
			Tools prevTool = tool;
			tool = newTool;

			// if switching to bucket tool from brush or eraser, convert to tex2d
			if (newTool == Tools.BUCKET) {
				if (prevTool == Tools.BRUSH || prevTool == Tools.ERASER) {
					RenderTexture rt = renderTexCanvas.texture as RenderTexture;
					TextureUtilities.ConvertRenderTextureToTexture2D (rt, drawingCanvas.texture as Texture2D, true);
				}
			}

			// if switching from bucket tool to something else, convert to render texture
			if (newTool == Tools.BRUSH || newTool == Tools.ERASER) {
				if (prevTool == Tools.BUCKET) {
					Graphics.Blit (drawingCanvas.texture, renderTexCanvas.texture as RenderTexture);
				}
			}
				
			// SetAsLastSibling puts the chosen tool's rect last among its siblings, so it draws on
			// top, and the other two tool rects are turned off.
			if (tool == Tools.BRUSH) {
				activeToolButton.image.sprite = brushToolImg;

				brushToolRect.SetAsLastSibling ();
				brushToolRect.gameObject.SetActive (true);
				bucketToolRect.gameObject.SetActive (false);
				eraserToolRect.gameObject.SetActive (false);
			} else if (tool == Tools.BUCKET) {
				activeToolButton.image.sprite = bucketToolImg;

				bucketToolRect.SetAsLastSibling ();
				bucketToolRect.gameObject.SetActive (true);
				brushToolRect.gameObject.SetActive (false);
				eraserToolRect.gameObject.SetActive (false);
			} else if (tool == Tools.ERASER) {
				activeToolButton.image.sprite = eraserToolImg;

				eraserToolRect.SetAsLastSibling ();
				eraserToolRect.gameObject.SetActive (true);
				bucketToolRect.gameObject.SetActive (false);
				brushToolRect.gameObject.SetActive (false);
			}
		}
			
		#endregion
	}
}
