/*
 * The state in which notifications are handled with the app in the background. Entering it
 * announces that the manager is active. A message is run through the message manager without
 * showing any banner, and a handled notification moves the manager to Foreground and on to the
 * next queued message.
 */
using Fenremex.Core.IOC;
using Fenremex.App.PushNotifications;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using SimpleJson;

namespace Fenremex.App.NotificationMessage
{
    public class BackgroundState : AbstractState
    {
        protected SmartLogger logger = SmartLogger.GetLogger<BackgroundState>();

        [Inject]
        public BackgroundState()
        {
        }

        public override void Process()
        {
            // Published on each entry to this state; ForegroundState publishes false when focus is
            // lost.
            bus.Publish("model://notification-message-manager/updated", true);
        }

        [Subscribe("cmd://push-notifications/handled")]
        public void OnNotificationDone()
        {
            logger.Debug("Notification Closed");
            // The switch to Foreground comes before MoveNext, so the next queued message is
            // displayed by ForegroundState.
            context.GoToState(NotificationMessageManager.State.Foreground);
            context.MoveNext();
        }

        public override void DisplayNotificationMessage(INotificationMessageManager messageManager, NotificationMessageModel messageModel)
        {
            // A null message is the manager's dummy entry, and it only forces the switch to
            // Foreground.
            if (messageModel == null)
            {
                context.GoToState(NotificationMessageManager.State.Foreground);
                return;
            }

            // The returned UI model is not published, so nothing is shown on screen in this state.
            messageManager.ProcessModel(messageModel);
            logger.Debug("Displaying message of type: {0}", messageModel.notification_type);
        }


    }
}
