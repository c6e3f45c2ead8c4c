/*
 * Bus topic names for the highlight question; the manager subscribes through its Subscribe
 * attributes, so publishers must use these exact strings.
 */
namespace Fenremex.App.QuestionType_Highlight
{
    public class HighlightQuestionSignals
    {
        public const string cmd_color_swatch_clicked = "cmd://highlight-question/color-swatch-clicked";
        public const string cmd_question_check = "cmd://highlight-question/check-question";
        public const string cmd_Answer_OnPointerUp = "cmd://highlight-question/answer/pointer/up";
        public const string cmd_Answer_OnPointerDown = "cmd://highlight-question/answer/pointer/Down";
        public const string cmd_Answer_OnPointerClick = "cmd://highlight-question/answer/pointer/Click";
    }
}
