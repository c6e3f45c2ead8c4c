/*
 * Builds the paragraph of highlightable words for a highlight question. ApplyModel removes
 * previously built items and clears the paragraph. It then resolves one HighlightAnswerItem per
 * model in order and keeps them in the public answers list. Finally it hands the whole list to the
 * paragraph creator for layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using Fenremex.App.UI.Paragraph;



namespace Fenremex.App.QuestionType_Highlight
{
	public class HighlightAnswerItemsManager : MonoBehaviourV2
	{
		[HideInInspector]
		public List<HighlightAnswerItem> answers;
		[InjectComponent ("AnswerItemsBuilder")]
		private ListBuilder answerItemsBuilder;
		public Fenremex.App.UI.FastContextualParagraphCreator paragraphCreator;

		public void ApplyModel (HighlightAnswerModel[] answerModels)
		{
			answerItemsBuilder.RemoveAll ();
			paragraphCreator.Clean ();
			answers = new List<HighlightAnswerItem> ();
			for (int i = 0; i < answerModels.Length; i++) {
				var answerItem = answerItemsBuilder.Resolve<HighlightAnswerItem> ();
				answerItem.ApplyModel (answerModels [i]);
				answers.Add (answerItem);
			}
			paragraphCreator.AddRangeParagraphObjectConvertable<HighlightAnswerItem>(answers, true);
		}
	}
}
