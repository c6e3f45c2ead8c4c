/*
 * Test harness that publishes the start message for the big live battle mission each time the
 * current user changes, passing the new user along.
 */
namespace Fenremex.TDD
{
    using Fenremex.Core.IOC;
    using App.LiveBattle;
    using App.User;
    using Fenremex.Core.ZeroQ;

    public class ux_LiveBattleRoomsList : MonoBehaviourV2
    {
        [Inject]
        private RoomsListManager roomsListScreenManager;

        [Subscribe("model://current/user/changed")]
        public void WhenUserChanged(BaseUser user)
        {
            bus.Publish("cmd://mission/start-biglivebattle", user);
        }
    }
}
