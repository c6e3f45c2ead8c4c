/*
 * Bus payload carrying either a full jackpot state or a coin delta.
 */
namespace Fenremex.App.LiveBattle
{
    public class JackpotUpdateModel
    {
        public int coins;
        public int delta_coins;
        public int start_jackpot;
        public int coins_per_answer;
        public int max_players;
    }
}
