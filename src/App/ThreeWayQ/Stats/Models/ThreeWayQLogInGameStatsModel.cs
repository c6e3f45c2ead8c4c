namespace Fenremex.App.ThreeWayQ.Stats.Models
{
    /// <summary>
    /// Model used in order to create the logs sent to WebExtractor.
    /// </summary>
    public class ThreeWayQLogInGameStatsModel : ThreeWayQLogStatsModel
    {
        // <param name="coins">The number of coins our player has collected.</param>
        public int coins;
        // <param name="percentage_completion">Percentage in which the player has progressed.</param>
        public int percentage_completion;

        /// <summary>
        /// Log Stats model constructor.
        /// </summary>
        /// <param name="token">Our player's unique ID.</param>
        /// <param name="coins">The number of coins our player has collected.</param>
        /// <param name="percCompletion">Percentage in which the player has progressed.</param>
        public ThreeWayQLogInGameStatsModel(string token, int coins, int percCompletion) : base(token,
            "lane_chooser_ingame_stats_finish")
        {
            this.coins = coins;
            this.percentage_completion = percCompletion;
        }
    }
}
