/*
 * Test driver for the smooth scroller. After wiring the scroller to the scroll view, content panel
 * and canvas, it appends two timeline steps that scroll first to the upper rect and then to the
 * lower one.
 */
using System.Linq;
using Fenremex.App;
using Fenremex.App.UI;
using Fenremex.TDD;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;

namespace Fenremex.TDD
{
	public class ux_SmoothScrollTest : MonoBehaviourV2 {

		[Inject("mainCanvas")]
		Canvas mainCanvas;

		public ScrollRect scrollRect;

		public RectTransform contentPanel;

		public SmoothScrollerManager smoothScroller;

		public RectTransform upperRect;
		public RectTransform lowerRect;

		[Inject]
		ITimelineManager timeline;

		protected override void AfterAwake()
		{
			smoothScroller.InitVars (scrollRect, contentPanel, mainCanvas);
			timeline.Append (() => {
				smoothScroller.SetNewTargetRectTransform (upperRect);
			},10);

			timeline.Append (() => {
				smoothScroller.SetNewTargetRectTransform (lowerRect);
			},30);
		}


	}
}
