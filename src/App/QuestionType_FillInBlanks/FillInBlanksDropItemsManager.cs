/*
 * Builds the drop items for a fill-in-the-blanks exercise and lays them out as flowing paragraph
 * text. Each apply method clears the paragraph and resolves one item per model, in model order,
 * from the injected list builder. It keeps the items in dropItems and hands the whole list to the
 * paragraph creator. ReCreateParagraph re-lays the existing list, so an apply method must have run
 * first.
 */
using System.Collections.Generic;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using Fenremex.App.UI.Paragraph;

namespace Fenremex.App.QuestionType_FillInBlanks
{
	public class FillInBlanksDropItemsManager : DropItemsManager
	{
		[InjectComponent("DropItemsBuilder")]
		private ListBuilder dropItemsBuilder;
		public FastContextualParagraphCreator paragraphCreator;

		public override void ApplyModel (DropItemModel[] model)
		{
			paragraphCreator.Clean ();
			dropItems = new List<DropItem> ();
			foreach (DropItemModel droppableModel in model) {
				DropItem dropItem = dropItemsBuilder.Resolve<DropItem> ();
				dropItem.ApplyModel (droppableModel, 0);
				dropItems.Add (dropItem);
			}
			paragraphCreator.AddRangeParagraphObjectConvertable(dropItems, true);
		}

		public void ApplyModelWithResizedDimensions (DropItemModel[] model, float width, float height)
		{
			paragraphCreator.Clean ();
			dropItems = new List<DropItem> ();
			foreach (DropItemModel droppableModel in model) {
				DropItem dropItem = dropItemsBuilder.Resolve<DropItem> ();
				dropItem.ApplyModel (droppableModel, 0);
				
				// Only blanks get a minimum size, so each blank is at least width by height while
				// text pieces keep their natural size.
				if (droppableModel.drop_target) {
					dropItem.gameObject.GetComponent<UnityEngine.UI.LayoutElement> ().minWidth = width;
					dropItem.gameObject.GetComponent<UnityEngine.UI.LayoutElement> ().minHeight = height;
				}

				dropItems.Add (dropItem);
			}
			paragraphCreator.AddRangeParagraphObjectConvertable(dropItems, false);
		}

		public void ReCreateParagraph ()
		{
			paragraphCreator.AddRangeParagraphObjectConvertable(dropItems, false);
		}
	}
}
