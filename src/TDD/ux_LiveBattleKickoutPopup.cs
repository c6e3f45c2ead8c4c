/*
 * Test harness with an empty test case URL that shows the kickout popup once on wake, using a
 * fixed player name.
 */
namespace Fenremex.TDD
{
    using SimpleJson;
    using Fenremex.Core.IOC;
    using App.LiveBattle;

    public class ux_LiveBattleKickoutPopup : ComponentTester<JsonObject>
    {
        [InjectComponent("kickout")]
        private LiveBattleKickoutPopup kickoutPopup;

        protected override string TestCaseURL { get { return string.Empty; } }

        protected override void AfterAwake()
        {
            kickoutPopup.OnKickoutPopup("TestPlayer");
        }
    }
}
