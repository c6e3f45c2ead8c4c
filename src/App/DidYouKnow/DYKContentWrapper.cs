/*
 * A plain data holder that bundles a content model, whether the answer was correct, whether it was
 * the last question, and a lane-chooser model, so they travel as one value.
 */
using Fenremex.App.Arcade;
using Fenremex.App.Mission;

namespace Fenremex.App.DidYouKnow
{
	public class DYKContentWrapper
	{
		public ContentModel ContentModel;
		public bool IsCorrectAnswer;
		public bool IsLastQuestion;
		public LaneChooserModel LaneChooserModel;

		public DYKContentWrapper(ContentModel contentModel, bool isCorrectAnswer, bool isLastQuestion, LaneChooserModel model)
		{	
			ContentModel = contentModel;
			IsCorrectAnswer = isCorrectAnswer;
			LaneChooserModel = model;
			IsLastQuestion = isLastQuestion;
		}
	}
}
