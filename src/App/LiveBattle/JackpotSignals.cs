/*
 * Bus topic strings for jackpot commands. Jackpot subscribes to the coin, animation and shower
 * topics and publishes the burst and chest topics.
 */
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.LiveBattle
{
    public class JackpotSignals
    {
        public const string cmd_Jackpot_Coins_Add_Model = "cmd://jackpot/coins/add";
        public const string cmd_Jackpot_Coins_Add_With_Animation = "cmd://jackpot/coins/add/animation";
        public const string cmd_Jackpot_Coins_Burst = "cmd://jackpot/coins/burst";

        public const string cmd_jackpot_set_coins_text = "cmd://jackpot/set-coins-text";
        public const string cmd_jackpot_increase_coins_text = "cmd://jackpot/increase-coins-text";

        /// <summary>
        /// Chest subscribes to this, the reset topic and the shower topic by identical literal
        /// strings, so a changed value here must also be changed there.
        /// </summary>
        public const string cmd_jackpot_room_grow_chest = "cmd://jackpot/room-grow-chest";
        public const string cmd_jackpot_room_reset_chest = "cmd://jackpot/room-reset-chest";

        public const string cmd_jackpot_coin_shower = "cmd://jackpot/coin-shower";
        public const string cmd_jackpot_coin_shower_off = "cmd://jackpot/coin-shower/off";
    }
}
