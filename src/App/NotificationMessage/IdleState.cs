/*
 * The state the manager is in after losing focus. It displays nothing, and regaining focus returns
 * the manager to Background.
 */
using Fenremex.Core.IOC;
using Fenremex.App.PushNotifications;
using Fenremex.Core.ZeroQ;
namespace Fenremex.App.NotificationMessage
{
    public class IdleState : AbstractState
    {
        [Inject]
        public IdleState()
        {
        }

        public override void OnGainFocus()
        {
            context.GoToState(NotificationMessageManager.State.Background);
        }

        public override void Process()
        {
        }

    }
}
