/*
 * Command names for the extreme multi-select question; each one matches a Subscribe attribute in
 * BubblePopperQuestionManager.
 */
namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
	public class ExtremeMultiSelectSignals {
		public const string ONANSWER = "cmd://extreme-multiselect/answer";
		public const string CLEAROCCUPIER = "cmd://extreme-multiselect/clear-occupier";
        public const string STARTQUESTION = "cmd://extreme-multiselect/start-game";
    }
}
