/*
 * The manager's starting state until PrepareToProcess is called. It does nothing on entry, on
 * focus changes or on display.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.App.PushNotifications;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.NotificationMessage
{
    public class NullState : AbstractState
    {
        [Inject]
        public NullState()
        {
        }

        public override void Process()
        {
        }
    }
}
