/*
 * Declares a choice answer button that takes content, marks itself right or wrong, handles clicks
 * and pointer events, and exposes its font size.
 */
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_Choice
{
	public interface IChoiceAnswerDelegate
	{
		void ApplyModel(ContentModel model);
		void SetAnsweredCorrect();
		void SetAnsweredWrong();
		void WhenClicked();
		int GetFontSize();
		void SetFontSize(int size);
	
		void OnPointerUp();
		void OnPointerExit();
		void OnPointerEnter();
		void OnPointerDown();
	}
}
