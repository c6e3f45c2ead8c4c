/*
 * Scrolls to an answer button only when that button sits outside the visible part of the content,
 * keeping a margin. If the button is already shown with room to spare, the base class is never
 * given the new target.
 */
using Fenremex.TDD;
using UnityEngine;
using Fenremex.App.Mission;
using Fenremex.App.Network;

namespace Fenremex.App.UI
{
	public class ConditionalSmoothScrollerManager : SmoothScrollerManager
	{	
		public ConditionalSmoothScrollerManager ()
		{
				
		}

		#region override
		public override void SetNewTargetRectTransform (RectTransform answerButtonRectTrans){
			// Forces a layout pass first so that positions and sizes read below are current.
			Canvas.ForceUpdateCanvases ();

			var contentYPos = contentPanel.anchoredPosition.y;
			var viewportYMax = scrollRect.GetComponent<RectTransform>().rect.height + contentYPos;
			var rawButtonYPos = contentPanel.transform.InverseTransformPoint(answerButtonRectTrans.position).y*-1;
			var buttonHeight = answerButtonRectTrans.rect.height*(1 - answerButtonRectTrans.pivot.y);

			// With content scrolled 200, a viewport 600 high, a 40-unit lower half and offset 70,
			// the window is 310 to 690; a button at 500 returns here and one at 700 starts a
			// scroll.
			if (contentYPos + buttonHeight + offset < rawButtonYPos && viewportYMax - buttonHeight - offset > rawButtonYPos) {
				return;
			}

			base.SetNewTargetRectTransform (answerButtonRectTrans);
		}
		#endregion
	}
}
