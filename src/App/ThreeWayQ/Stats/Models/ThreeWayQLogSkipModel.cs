namespace Fenremex.App.ThreeWayQ.Stats.Models
{
    /// <summary>
    /// Model used in order to create the logs sent to WebExtractor.
    /// </summary>
    public class ThreeWayQLogSkipModel : ThreeWayQLogStatsModel
    {
        /// <summary>
        /// Mapped as the string "True" or "False".
        /// </summary>
        public bool is_skipped;

        /// <summary>
        /// Log Stats model constructor.
        /// </summary>
        /// <param name="token">Our player's unique ID.</param>
        /// <param name="isSkipped"> If the player has skipped a question.</param>
        public ThreeWayQLogSkipModel(string token, bool isSkipped) : base(token, "lane_chooser_skipped")
        {
            this.is_skipped = isSkipped;
        }
    }
}
