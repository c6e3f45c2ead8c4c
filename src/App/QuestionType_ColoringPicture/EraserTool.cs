/*
 * Acts as an eraser by pinning the inherited brush color to white. Its lifecycle and drag handlers
 * only call the BrushTool versions, so the color override is the only behaviour it adds.
 */
namespace Fenremex.App.QuestionType_ColoringPicture {
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Fenremex.Core.IOC;
    using Fenremex.Core.ZeroQ;

    // Drawing tool that implements an eraser
    public class EraserTool : BrushTool, IBeginDragHandler, IEndDragHandler, IDragHandler {

		// No color
		public override Color curColor {
			get { return base.curColor; }
			// The assigned value is ignored: the stored color and, when a brush material exists,
			// the material color both become white. Assigning red, for example, still leaves the
			// eraser painting white.
			set { base.curColor = Color.white; if (brushMaterial != null) brushMaterial.color = Color.white; }
		}

        protected override void AfterAwake() {
            base.AfterAwake();
        }

		protected override void LateUpdate() {
			base.LateUpdate();
		}

        // Mouse events
        public override void OnBeginDrag(PointerEventData eventData) {
            base.OnBeginDrag(eventData);
        }

        public override void OnDrag(PointerEventData eventData) {
            base.OnDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData) {
            base.OnEndDrag(eventData);
        }
	}
}
