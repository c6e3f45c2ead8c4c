/*
 * Base for the notification manager's states. Init gives each state the bus, its owning manager
 * and its own tag. Process runs each time the manager enters the state, and the focus and display
 * hooks do nothing unless a state overrides them.
 */
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.App.PushNotifications;
using Fenremex.Core.IOC;

namespace Fenremex.App.NotificationMessage
{
    public abstract class AbstractState
    {
        protected NotificationMessageManager context;
        protected Bus bus;
        /// <summary>
        /// GoToState compares this tag with the requested state to skip re-entering the current
        /// one.
        /// </summary>
        internal NotificationMessageManager.State name;
        public abstract void Process();

        public void Init(Bus bus, NotificationMessageManager context, NotificationMessageManager.State name)
        {
            this.context = context;
            this.name = name;
            this.bus = bus;
        }

        public virtual void OnGainFocus()
        {
        }

        public virtual void OnLoseFocus()
        {
        }

        public virtual void DisplayNotificationMessage(INotificationMessageManager messageManager, NotificationMessageModel messageModel)
        {

        }
    }
}
