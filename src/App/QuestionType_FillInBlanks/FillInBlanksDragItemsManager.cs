/*
 * Builds the drag slots for a fill-in-blanks question. ApplyModel resolves one slot per item and
 * lays the slots out in the paragraph creator. SetDragSlotsDimensions then records each slot's
 * sizeDelta. ApplyModelWithResizedDimensions rebuilds the slots using either those recorded sizes
 * or the widest width with a fixed 95 height, and staggers their appearance. The recorded sizes
 * are read by index, so the resized call needs the same number and order of items as the earlier
 * build.
 */
using System.Collections.Generic;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.Core;
using Fenremex.App.QuestionType_Choice;
using System.Linq;

namespace Fenremex.App.QuestionType_FillInBlanks {

	public class FillInBlanksDragItemsManager : DragItemsManager{

        /// <summary>
        /// Slot i appears 2 * (i + 1) frames after being queued, so slots appear at frames 2, 4, 6
        /// and so on.
        /// </summary>
        private const int STAGGER_DELAY_BY_FRAMES = 2;

        [InjectComponent("DragSlotBuilder")]
        private ListBuilder dragSlotBuilder;

        [InjectComponent("CheckButton")]
		private ActionButtonIcon checkButton;

        public FastContextualParagraphCreator paragraphCreator;

        float VERTICAL_SPACING = 17f;
        float HORIZONTAL_SPACING = 17f;

        List<Vector2> dragSlotsDimensions;
        [Inject]
        ITimelineManager timeline;

        public override void ApplyModel (DragItemModel[] model) {
            this.checkButton.ApplyModel(new ButtonModel {
                command = "cmd://fill-in-blanks-question/check-question",
                audioFX_clipName = "sfx://button/forward",
            }); 

            this.paragraphCreator.GetComponent<VerticalLayoutGroup>().spacing = VERTICAL_SPACING;
            this.paragraphCreator.horizontalHolderSpacing = HORIZONTAL_SPACING;

            dragSlots = new List<DragSlot>();
			// The old slots and paragraph content are cleared before rebuilding, so repeated calls
			// do not stack slots.
			dragSlotBuilder.RemoveAll();
            paragraphCreator.Clean();
            for (int i = 0; i < model.Length; i++)
            {
                DragSlot slot = dragSlotBuilder.Resolve<DragSlot>();
                slot.Init(model[i], dragLayer);
                dragSlots.Add(slot);
            }      
            paragraphCreator.AddRangeParagraphObjectConvertable(dragSlots, true);
        }

        public void SetDragSlotsDimensions()
        {
            dragSlotsDimensions = new List<Vector2>();

            dragSlots.ForEach(slot =>
            {
                Vector2 dimensions = slot.GetComponent<RectTransform>().sizeDelta;
                dragSlotsDimensions.Add(new Vector2(dimensions.x, dimensions.y));
            });
        }

        public Vector2 GetMaxWidthAndHeight()
        {
            // The height is always 95; Max throws if no dimensions were recorded.
            return new Vector2(dragSlotsDimensions.Max(slot => slot.x), 95f);
        }

        public void ApplyModelWithResizedDimensions(DragItemModel[] model, bool isMaxedWidth, bool isMaxedHeight)
        {
            Vector2 maxDimensions = GetMaxWidthAndHeight();

            this.checkButton.ApplyModel(new ButtonModel
            {
                command = "cmd://fill-in-blanks-question/check-question",
                audioFX_clipName = "sfx://button/forward",
            });

            this.paragraphCreator.GetComponent<VerticalLayoutGroup>().spacing = VERTICAL_SPACING;
            this.paragraphCreator.horizontalHolderSpacing = HORIZONTAL_SPACING;
            
            dragSlots = new List<DragSlot>();
            dragSlotBuilder.RemoveAll();
            paragraphCreator.Clean();

            for (int i = 0; i < model.Length; i++)
            {
                DragSlot slot = dragSlotBuilder.Resolve<DragSlot>();
                // For example, with recorded widths 80 and 120 and isMaxedWidth true, both slots
                // get width 120; with false they keep 80 and 120.
                float width = isMaxedWidth == false ? dragSlotsDimensions[i].x : maxDimensions.x;
                float height = isMaxedHeight == false ? dragSlotsDimensions[i].y : maxDimensions.y;
                slot.Init(model[i], dragLayer, width, height);
                dragSlots.Add(slot);
                
                // slot is declared inside the loop, so each queued action makes its own slot
                // appear, and the delay is computed from i right away.
                timeline.Add(() => slot.Appear(), STAGGER_DELAY_BY_FRAMES * (i + 1));
            }
            paragraphCreator.AddRangeParagraphObjectConvertable(dragSlots, true);
        }
    }
}
