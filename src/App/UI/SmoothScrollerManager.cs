/*
 * Eases a scroll view's content toward a target answer button over several frames. InitVars must
 * be called first; until it succeeds with all three references, Update does nothing.
 * SetNewTargetRectTransform arms a new scroll. Each Update then asks ScrollSnapper for the content
 * offset and moves part of the way there with Lerp. Scrolling stops when the offset is reached,
 * when the content is not taller than the viewport, or as soon as the user touches or clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.TDD;
using Fenremex.App.Arcade;
using Fenremex.App.Information;
 
namespace Fenremex.App.UI
{
	public class QuestionsScrollerConstants {
		public const float QUESTION_SCROLL_SPEED = 2.5f;
		public const int QUESTION_SCROLL_FRAMES_DELAY = 30;
	}

	public class SmoothScrollerManager : MonoBehaviourV2 {
		/// <summary>
		/// Distance in content units at which the eased offset counts as reached.
		/// </summary>
		private const float EPSILON = .5f;
		#region variables

		protected ScrollRect scrollRect;
		protected RectTransform contentPanel;
		protected RectTransform answerButtonRectTrans;

		public float speedScroll = 3.0f;
		/// <summary>
		/// Margin passed to ScrollSnapper; ConditionalSmoothScrollerManager also uses it as the
		/// visibility margin.
		/// </summary>
		public float offset = 70.0f;

		private float yOffsetOfContentUpdate;
		private float yOffsetOfContentTarget = 1;

		private bool isScrollTargetAcquired;

		private RectTransform scrollRectRectTransform;

		private bool isSomeVariablesNull;

		#region Unity functions
		#endregion

		protected Canvas mainCanvas;

		#endregion

		#region methods
		#region public methods

		public void InitVars(ScrollRect scrollRect, RectTransform contentPanel, Canvas mainCanvas){
			this.scrollRect = scrollRect;
			this.contentPanel = contentPanel;
			this.mainCanvas = mainCanvas;

			isSomeVariablesNull = IsSomeVariablesNull ();
			if (isSomeVariablesNull) {
				return;
			}
			// A successful init resets the content to the top and drops any earlier target.
			contentPanel.anchoredPosition = new Vector2 (0, 0);
			answerButtonRectTrans = null;
			isScrollTargetAcquired = false;
			yOffsetOfContentTarget = 1;
			scrollRectRectTransform = scrollRect.GetComponent<RectTransform>();
		}

		private bool IsSomeVariablesNull(){
			if(scrollRect == null){
				return true;
			}
			if (contentPanel == null) {
				return true;
			}
			if (mainCanvas == null) {
				return true;
			}
			return false;
		}

		public virtual void SetNewTargetRectTransform(RectTransform answerButtonRectTrans){
			this.answerButtonRectTrans = answerButtonRectTrans;
			isScrollTargetAcquired = false;
			yOffsetOfContentTarget = 1;
			// Easing starts from where the content is now, and target 1 is only a placeholder
			// until Update computes the real offset.
			yOffsetOfContentUpdate = this.contentPanel.anchoredPosition.y;
			Canvas.ForceUpdateCanvases ();
		}
		#endregion

		#region private methods to be referred in "public methods" region:
		private void Update(){
			if (isSomeVariablesNull) {
				return;
			}
			if (answerButtonRectTrans == null) {
				return;
			}

			if (!IsContentNeedScrollable ()) {
				return;
			}

			if (isScrollTargetAcquired) {
				return;
			}

			// user si skrolujuci takze netreba skrolovat po nasom
			if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) {
				isScrollTargetAcquired = true;
				return;
			}

			// This compares with the target from the previous frame, so easing stops once it has
			// come within 0.5 units.
			if (Mathf.Abs(yOffsetOfContentTarget - yOffsetOfContentUpdate) <= EPSILON) {
				isScrollTargetAcquired = true;
				return;
			}

			yOffsetOfContentTarget = ScrollSnapper.GetYOffsetOfContent (scrollRect,
				contentPanel,
				answerButtonRectTrans,
				mainCanvas,
				offset);

			// With a frame time of 0.02 and speed 3, each frame covers 6% of the remaining
			// distance, so moving 0 to 300 goes 18 in the first frame.
			yOffsetOfContentUpdate = Mathf.Lerp (yOffsetOfContentUpdate, yOffsetOfContentTarget, Time.deltaTime * speedScroll);


			contentPanel.anchoredPosition = new Vector2 (0, yOffsetOfContentUpdate);
		}

		private bool IsContentNeedScrollable(){
			return contentPanel.sizeDelta.y > scrollRectRectTransform.rect.height;
		}
		#endregion
		#endregion
	}
}
