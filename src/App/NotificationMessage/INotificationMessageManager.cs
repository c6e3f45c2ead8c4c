/*
 * Declares a notification message manager that turns a message model into a UI model and handles
 * dismiss, tap and hide, keeping a tapped flag.
 */
using Fenremex.App.PushNotifications;

namespace Fenremex.App.NotificationMessage
{
    public interface INotificationMessageManager
    {
        void DismissCommand();
        void TapCommand();
        void HideCommand();
        bool wasTapped { get; set; }

        NotificationMessageUIModel ProcessModel(NotificationMessageModel model);
    }
}
