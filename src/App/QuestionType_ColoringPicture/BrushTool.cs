/*
 * Lets the player paint brush stamps onto the render texture shown by renderTextureCanvas. Each
 * drag event pushes the pointer position and points filled in from the previous position onto a
 * stack. LateUpdate then pops one point per frame and stamps the brush texture there through the
 * GL pixel matrix. The render texture and its size are read once, on the first drag, so later
 * strokes keep using that same texture.
 */
using System.Collections.Generic;  
using System.Collections;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class BrushTool : Tool, IEndDragHandler, IBeginDragHandler, IDragHandler {
		public RawImage renderTextureCanvas;
		public Texture2D brushTexPrefab;
		public Material brushMaterialPrefab;

		private RectTransform rectTransform;

		private bool isDrawing = false;

		private PointerEventData prevDragData = null;
		private PointerEventData dragData = null;

		/// <summary>
		/// Half the brush texture's width, set in AfterAwake; a 32-pixel-wide brush gives 16.
		/// </summary>
		protected float brushRadius;
		protected Material brushMaterial;
		protected Texture2D brushTex;

		public override Color curColor { 
			get {
				return base.curColor;
			}
			// Setting the color also tints the brush material so the next stamps use it; the
			// setter can run before AfterAwake has made the material, hence the null check.
			set {
				base.curColor = value;
				if (brushMaterial != null) {
					brushMaterial.color = value;
				}
			}
		}

		RenderTexture renderTexture;

		Stack<Vector2> points;

		int texWidth;
		int texHeight;

		protected override void AfterAwake() {
			rectTransform = GetComponent<RectTransform> ();

			// Copies of the material and texture are tinted, so the assets assigned in the
			// inspector keep their own color.
			brushMaterial = (Material)Instantiate (brushMaterialPrefab);
			brushTex = (Texture2D)Instantiate (brushTexPrefab);

			brushMaterial.color = curColor;
			brushMaterial.mainTexture = brushTex;

			brushRadius = brushTex.width * 0.5f;

			logger.Debug ("Brush Radius: {0}", brushRadius);
		}

		#region IBeginDragHandler implementation
		public virtual void OnBeginDrag (PointerEventData eventData) {
			if (renderTexture == null) {
				renderTexture = renderTextureCanvas.texture as RenderTexture;
				texWidth = renderTexture.width;
				texHeight = renderTexture.height;
			}

			dragData = eventData;
			isDrawing = true;
		}
		#endregion

		#region IDragHandler implementation
		public virtual void OnDrag (PointerEventData eventData) {
			// OnBeginDrag stored its event in dragData, so the first drag step fills the gap from
			// the press point.
			prevDragData = dragData;
			dragData = eventData;

			// Stamps not yet drawn from earlier drag events stay queued, so none are lost.
			if (points == null) {
				points = new Stack<Vector2> ();
			}
			points.Push (dragData.position);

			// DrawingUtilities receives the previous and current positions, the brush radius and
			// the stack.
			DrawingUtilities.InterpolateBetweenPoints (prevDragData.position, dragData.position, brushRadius, points);
		}
		#endregion

		#region IEndDragHandler implementation
		public virtual void OnEndDrag (PointerEventData eventData) {
			isDrawing = false;
		}
		#endregion


		/// <summary>
		/// Draws at most one stamp per frame, and the stack hands back the most recently pushed
		/// point first.
		/// </summary>
		protected virtual void LateUpdate() {
			if (points != null) {
				if (points.Count > 0) {
					Vector2 pt = DrawingUtilities.ConvertScreenToPixelCoordinates (
						points.Pop (), dragData.enterEventCamera, rectTransform, texWidth, texHeight);

					// The rect is centred on the point with y measured against the texture height,
					// which matches the pixel matrix set below where y = 0 is the top row; a point
					// at (100, 50) on a 512-high texture with radius 16 gives a rect at (84, 446)
					// that is 32 by 32.
					Rect rect = new Rect (pt.x - brushRadius, 
						renderTexture.height - pt.y - brushRadius, 
						brushRadius * 2, 
						brushRadius * 2);
					
					// Stamping goes to the render texture, and afterwards the active target is set
					// back to null and the GL matrix is popped, so other rendering is not
					// affected.
					RenderTexture.active = renderTexture;

					GL.PushMatrix ();
					GL.LoadPixelMatrix (0, renderTexture.width, renderTexture.height, 0);

					Graphics.DrawTexture (rect, brushTexPrefab, brushMaterial);

					GL.PopMatrix ();
					RenderTexture.active = null;
				}
			}
		} 
	}
}
