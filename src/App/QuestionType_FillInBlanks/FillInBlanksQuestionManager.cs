/*
 * Drives one fill-in-the-blanks question screen. It turns the raw JSON into a drag-and-drop model
 * and fills the question text, image, draggable words and paragraph of blanks. It then reacts to
 * bus messages for drag start, drop and the check command. Setup runs as a coroutine because blank
 * sizes depend on the laid-out draggables, which are measured only after a frame has ended. Drops
 * are forwarded to the shared model, and the check command reports the result to the mission
 * context once every blank is answered.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Fenremex.App.Mission;
using Fenremex.App.Question;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.QuestionType_FillInBlanks
{
	public class FillInBlanksQuestionManager : MonoBehaviourV2, IMissionScreen
	{

		[InjectComponent ("QuestionContainer")]
		private QuestionText questionText;
		[InjectComponent ("ImageContainer")]
		private RectTransform imageParent;
		private QuestionImage image;
		[InjectComponent ("DropContainer")]
		private FillInBlanksDropItemsManager dropItemsManager;
		[InjectComponent ("DragContainer")]
		private FillInBlanksDragItemsManager dragItemsManager;
		[Inject ("ImageCache20")]
		private IImageDownloader imageDownloader;
		[Inject]
		private FillInBlanksQuestionModelBuilder modelBuilder;

		private DragnDropQuestionModel model;
		//for scrolling image
		public ScrollRect scrollRect;

		private MissionContext context;

		[Inject]
		private ITimelineManager timeline;

		public void ApplyModel (object bareModel, MissionContext context)
		{
			var model = modelBuilder.Build ((SimpleJson.JsonObject)bareModel);
			StartCoroutine (ApplyModelCoroutine (model, context));

		}

		public IEnumerator ApplyModelCoroutine (DragnDropQuestionModel model, MissionContext context)
		{
			this.model = model;
			this.context = context;


			this.model.Init ();

			questionText.ApplyModel (model.question_text);
			// The image component is looked up once under the image container and reused on later
			// questions.
			if (image == null) {
				image = imageParent.GetComponentInChildren<QuestionImage> ();
			}
			image.ApplyModel (model.question_image.image_url_sprite, scrollRect);



			dragItemsManager.ApplyModel (model.draggables);



			// Waiting to the end of the frame lets layout run, so the slot sizes and the maximum
			// width and height read next reflect the real text sizes.
			yield return new WaitForEndOfFrame ();

			dragItemsManager.SetDragSlotsDimensions ();
			var maxWidthHeigth = dragItemsManager.GetMaxWidthAndHeight ();

			dragItemsManager.ApplyModelWithResizedDimensions (model.draggables, false, true);
			// Every blank is at least 150 wide and as tall as the tallest draggable.
			dropItemsManager.ApplyModelWithResizedDimensions (model.possible_droppables, 150, maxWidthHeigth.y);
		}


		[Subscribe ("cmd://dragndrop-question/draggable-dropped")]
		public void OnDropped (DragItem dragItem)
		{
			dropItemsManager.ReCreateParagraph ();
			logger.Debug ("are you called {0} {1}", dragItem.model, dragItem.dropped);
			// A drag released outside any blank yields a null target, which is still passed on to
			// Process.
			var targetModel = dragItem.dropped == null ? null : dragItem.dropped.model;
			if (targetModel != null) {
				logger.Debug ("Processing dragging and dropping for " + dragItem.model.model.text + "on slot that should accept " + targetModel.correct_answer);
			}
			model.Process (dragItem.model, targetModel);
		}

		[Subscribe ("cmd://dragndrop-question/start-drag")]
		public void OnDragItem (PointerEventData eventData)
		{
			var dragItem = eventData.pointerDrag.GetComponent<DragItem> ();
			bus.Publish ("cmd://audio-clip/play", dragItem.model.model.audio_url_clip);

		}


		private void  Process (DragItemModel draggable, DropItemModel droppable)
		{
			model.Process (draggable, droppable);
		}

		[Subscribe ("cmd://fill-in-blanks-question/check-question")]
		public void GiveFeedBack ()
		{

			// The check command is ignored until every blank holds an answer.
			if (!model.DoesAllAnswered) {
				return;
			}
			var isAnsweredCorrect = model.IsAnsweredCorrect;
			logger.Info ("----Question answered: {0}", isAnsweredCorrect);
			context.AnswerAndNext (isAnsweredCorrect);

			for (int i = 0; i < dropItemsManager.dropItems.Count; i++) {
				var dropItem = dropItemsManager.dropItems [i];
				if (dropItem.draggable != null) {
					dropItem.draggable.UpdateState ();
				}
			}

		}



	}
}
