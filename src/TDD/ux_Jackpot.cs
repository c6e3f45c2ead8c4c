/*
 * Test harness for Jackpot. Each model sets a button that publishes the coin-shower command, and
 * live-battle coin topics feed deltas into the jackpot without animation.
 */
using Fenremex.App.LiveBattle;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;

namespace Fenremex.TDD
{
    public class ux_Jackpot : ComponentTester<JackpotUpdateModel>
    {
        [InjectComponent("showerButton")]
        private ActionButton showerButton;

        [InjectComponent("jackpot")]
        private Jackpot jackpot;

        override protected string TestCaseURL
        {
            get
            {
                return "/components/jackpot";
            }
        }

        private void ApplyModel(JackpotUpdateModel model)
        {
            showerButton.ApplyModel(new ButtonModel { text = "shower", command = "cmd://jackpot/coin-shower" });
            jackpot.ApplyModel(model);
        }

        [Subscribe("cmd://live-battle/room/coins")]
        public void ApplyCoins(JackpotUpdateModel model)
        {
            // ApplyDeltaModel keeps emitted_coins equal to coins, so these deltas produce no
            // particle bursts.
            jackpot.ApplyDeltaModel(model);
        }
    }
}
