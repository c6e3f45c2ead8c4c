/*
 * Holds one highlightable word's expected colour and the colour the player gave it.
 */
using Fenremex.App.Arcade;
using UnityEngine;
using UnityEngine.Events;

namespace Fenremex.App.QuestionType_Highlight
{
	public class HighlightAnswerModel : ContentStateModel
	{
		public bool is_answered;
		public string color;
		public string user_color;
		public bool is_correct;
		public int colorGroupId;

		public bool isSeparator;
		public bool canHighlight = true;

		public void UserHighlighted (string color)
		{
			if (!canHighlight) {
				return;
			}
			// Picking the colour already applied toggles it off and resets; any other colour
			// replaces it and reports correctness. For example, a correct word expecting "yellow"
			// that is given "yellow" reports true. Words with canHighlight false ignore every
			// call.
			if (user_color != color) {
				user_color = color;
				is_answered = true;
				UserAnswered (IsCorrectlyAnswered ());
			} else {
				user_color = null;
				is_answered = false;
				Reset ();
			}
		}

		public bool IsCorrectlyAnswered ()
		{

			return is_correct && color == user_color; 
		}
	}
}
