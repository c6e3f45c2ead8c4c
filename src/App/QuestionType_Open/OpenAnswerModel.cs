/*
 * Holds one deserialized answer option of an open question.
 */
namespace Fenremex.App.QuestionType_Open {
    public class OpenAnswerModel
    {
        public int display_order;
        public bool is_correct;
        public bool is_preferred;
        public string answer;
    }
}
