/*
 * Rebuilds the draggable slots from an array of drag item models, forcing each model into
 * multiselect, and schedules work on the timeline. One job scrolls toward the last slot, and each
 * slot gets its own appear job with a short frame delay. The scroll callback reads dragSlots only
 * when it runs, after the loop has filled it, and Last() needs at least one model.
 */
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.JSON;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using System.Linq;
using Fenremex.Core.Math;
using Fenremex.App.UI;
using UnityEngine.UI;
using Fenremex.Core.Logging;
using UnityEngine;

namespace Fenremex.App.QuestionType_DragnDrop
{

    public class DragItemsManager : MonoBehaviourV2
    {
        /// <summary>
        /// Frame delay given to each slot's appear job.
        /// </summary>
        private const int STAGGER_DELAY_BY_FRAMES=2;

		[InjectComponent("dragSlots")]
		private ListBuilder dragListBuilder;
        public List<DragSlot> dragSlots;
        public Transform dragLayer;
        public ScrollRect scrollRect;
        public RectTransform contentPanel;

        [Inject]
        private ITimelineManager timeline;
        [Inject("mainCanvas")]
        private Canvas mainCanvas;
        public SmoothScrollerManager smoothScroller;
		public virtual void ApplyModel(DragItemModel[] model){
            
            // Clearing the builder and list first means a second ApplyModel replaces the earlier
            // slots.
            dragListBuilder.RemoveAll();
            dragSlots = new List<DragSlot>();
            smoothScroller.InitVars(scrollRect, contentPanel, mainCanvas);
            smoothScroller.speedScroll = 2.5f;
            timeline.Append(()=>{
                smoothScroller.SetNewTargetRectTransform(dragSlots.Last().GetComponent<RectTransform>());
            }, 30);

			for (int i = 0; i < model.Length; i++){
				DragSlot dragSlot = dragListBuilder.Resolve<DragSlot>(i);
                // This writes into the shared ContentModel, so the flag stays set wherever that
                // model is used.
                model[i].model.is_multiselect = true;
                dragSlot.Init(model[i], dragLayer);
                dragSlots.Add(dragSlot);
                // dragSlot is declared inside the loop, so each closure captures its own slot.
                timeline.Append(()=> Appear(dragSlot), STAGGER_DELAY_BY_FRAMES);
            }
        }

        void Appear(DragSlot dragSlot){
            dragSlot.Appear();
        }

    }
	}
