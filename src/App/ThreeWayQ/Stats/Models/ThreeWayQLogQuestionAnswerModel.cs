namespace Fenremex.App.ThreeWayQ.Stats.Models
{
    /// <summary>
    /// Model used in order to create the logs sent to WebExtractor.
    /// </summary>
    public class ThreeWayQLogQuestionAnswerModel : ThreeWayQLogStatsModel
    {
        public bool is_answered_correctly;
        public string question_id;

        /// <summary>
        /// Log Stats model constructor.
        /// </summary>
        /// <param name="token">Our player's unique ID.</param>
        /// <param name="isAnsweredCorrectly"> If the player answered correctly or not - boolean value.</param>
        /// <param name="questionId">The unique ID of the question the player just answered.</param>
        public ThreeWayQLogQuestionAnswerModel(string token, bool isAnsweredCorrectly, string questionId)
            : base(token, "lane_chooser_answered_correctly")
        {
            this.is_answered_correctly = isAnsweredCorrectly;
            this.question_id = questionId;
        }
    }
}
