/*
 * The state in which notifications show as on-screen banners. Each message is turned into a UI
 * model and published for display. A closed banner lets the manager take the next queued message,
 * and losing focus moves the manager to Idle. Its subscriptions receive messages only while the
 * manager has it registered as the current state.
 */
using Fenremex.Core.IOC;
using Fenremex.App.PushNotifications;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;

namespace Fenremex.App.NotificationMessage
{
    public class ForegroundState : AbstractState
    {
        protected SmartLogger logger = SmartLogger.GetLogger<ForegroundState>();

        [Inject]
        public ForegroundState()
        {
        }

        public override void Process()
        {
        }

        public override void OnLoseFocus()
        {
            // Publishes through the manager's bus field, which is the same instance passed to
            // Init.
            context.bus.Publish("model://notification-message-manager/updated", false);
            context.GoToState(NotificationMessageManager.State.Idle);
        }

        [Subscribe("cmd://notification-message/done")]
        public void OnNotificationDone()
        {
            logger.Debug("Notification Closed");
            // MoveNext takes the next queued message only if the manager has already cleared its
            // handling flag.
            context.MoveNext();
        }

        [Subscribe("cmd://push-notifications/handled")]
        public void OnNotificationHandled()
        {
            // Asks the banner to animate out once the notification has been handled.
            bus.Publish("cmd://push-notifications/close");
        }

        public override void DisplayNotificationMessage(INotificationMessageManager messageManager, NotificationMessageModel messageModel)
        {
            if (messageModel == null) return;
            logger.Debug("Displaying message of type: {0}", messageModel.notification_type);
            NotificationMessageUIModel uiModel = messageManager.ProcessModel(messageModel);
            // A null UI model means the message manager did not accept this notification type, so
            // no banner is requested.
            if (uiModel != null)
            {
                bus.Publish("cmd://push-notifications/show", uiModel);
            }
        }
    }
}
