/*
 * Queues received push notifications and hands them out one at a time to the current state, which
 * decides how each is displayed. The four states share this manager as their context. GoToState
 * unregisters the old state from the bus and registers the new one, so only the current state's
 * subscriptions fire. isHandling blocks the next message until a done or handled command clears
 * it. PrepareToProcess must be called to leave the initial Null state.
 */
using System;
using System.Collections.Generic;
using Fenremex.App.PushNotifications;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;

namespace Fenremex.App.NotificationMessage
{
    [Singleton]
    public class NotificationMessageManager
    {
        private AbstractState currentState;
        private NullState nullState;
        private IdleState idleState;
        private BackgroundState backgroundState;
        private ForegroundState foregroundState;
        private SplashBattleNotificationMessageManager splashBattle;

        /// <summary>
        /// Set to splashBattle when a message is handled and cleared when it finishes; tap and hide
        /// commands are forwarded to it only while it is set.
        /// </summary>
        private INotificationMessageManager messageManager;

        /// <summary>
        /// True while a message is being handled; MoveNext does nothing while it is set.
        /// </summary>
        private bool isHandling = false;

        private IUserManager userManager;

        internal Bus bus;

        public enum State
        {
            Null,
            Background,
            Foreground,
            Idle
        }

        private Queue<NotificationMessageModel> notificationMessageQueue = new Queue<NotificationMessageModel>();

        [Inject]
        public NotificationMessageManager(Bus bus,
            IUserManager userManager,
            NullState nullState,
            IdleState idleState,
            BackgroundState backgrounState,
            ForegroundState foregroundState,
            SplashBattleNotificationMessageManager splashBattle)
        {
            this.bus = bus;
            this.userManager = userManager;
            this.nullState = nullState;
            this.idleState = idleState;
            this.backgroundState = backgrounState;
            this.foregroundState = foregroundState;
            this.splashBattle = splashBattle;

            // Each state must have its context and tag before the first GoToState, which reads
            // currentState.name.
            nullState.Init(bus, this, State.Null);
            idleState.Init(bus, this, State.Idle);
            backgrounState.Init(bus, this, State.Background);
            foregroundState.Init(bus, this, State.Foreground);

            // The initial state is not registered on the bus here; only the manager itself is.
            this.currentState = nullState;

            bus.Register(this);
        }

        private static SmartLogger logger = SmartLogger.GetLogger<NotificationMessageManager>();

        public void PrepareToProcess()
        {
            // Entering Background runs BackgroundState.Process, which publishes that the manager
            // is active.
            GoToState(State.Background);
        }

        public void OnLoseFocus()
        {
            currentState.OnLoseFocus();
        }

        public void OnGainFocus()
        {
            currentState.OnGainFocus();
        }

        [Subscribe("cmd://push-notifications/received")]
        public void ReceivedPushNotification(NotificationMessageModel model)
        {
            // Queued first and then MoveNext is tried, so a message that arrives while another is
            // handled waits its turn.
            notificationMessageQueue.Enqueue(model);
            logger.Debug("ReceivedPushNotification - Queue size: {0}", notificationMessageQueue.Count);
            MoveNext();
        }

        [Subscribe("cmd://notification-message/tapped")]
        public void TapCommand()
        {
            logger.Debug("Notification Tapped");
            if (messageManager != null)
            {
                // The flag is set before TapCommand, so the opponents-list reply that follows is
                // acted on.
                messageManager.wasTapped = true;
                messageManager.TapCommand();
            }
        }

        [Subscribe("cmd://notification-message/hide")]
        public void OnNotificationMessageHide()
        {
            logger.Debug("Notification Hide");
            if (messageManager != null)
            {
                messageManager.HideCommand();
            }
        }

        [Subscribe("cmd://notification-message/done")]
        public void OnNotificationDone()
        {
            isHandling = false;
            this.messageManager = null;
        }

        [Subscribe("cmd://push-notifications/handled")]
        public void OnNotificationHandled()
        {
            // Clears the tap flag so later opponents-list updates that were not started by a tap
            // are ignored.
            if (splashBattle != null)
            {
                splashBattle.wasTapped = false;
            }
            isHandling = false;
            messageManager = null;
        }

        public void GoToState(State state)
        {
            logger.Debug("Go to state: {0}", state);

            // Re-entering the current state returns early, so its Process is not run again.
            if (currentState.name == state) return;

            // Unregistering first stops the old state from receiving topics that several states
            // share, such as push-notifications/handled.
            bus.UnRegister(currentState);

            switch (state)
            {
                case State.Background:
                    currentState = backgroundState;
                    break;
                case State.Foreground:
                    currentState = foregroundState;
                    break;
                case State.Idle:
                    currentState = idleState;
                    break;
                case State.Null:
                    currentState = nullState;
                    break;
            }

            bus.Register(currentState);
            currentState.Process();
        }

        /// <summary>
        /// Internal because BackgroundState and ForegroundState call it when a message finishes.
        /// </summary>
        internal void MoveNext()
        {
            if (notificationMessageQueue.Count == 0)
            {
                logger.Debug("No messages in queue");
                return;
            }
            if (isHandling)
            {
                logger.Debug("Already handling notification");
                return;
            }
            // The flag is set before the message is handed over, so a nested MoveNext during
            // handling returns early.
            isHandling = true;
            HandleNotificationMessage(notificationMessageQueue.Dequeue());
            logger.Debug("MoveNext: Remaining notifications {0}", notificationMessageQueue.Count);
        }

        private void HandleNotificationMessage(NotificationMessageModel message)
        {
            // A null queued entry is handled as a dummy, which in Background only forces the
            // switch to Foreground.
            if (message == null)
            {
                logger.Debug("Handling dummy notification message");

                if (currentState.name != State.Background)
                {
                    logger.Warning("Something has gone wrong here, should be in background state. CurrentState: {0}", currentState.name);
                }

                logger.Debug("Forcing foreground state.");
                currentState.DisplayNotificationMessage(this.messageManager, message);

                // A dummy takes no display slot, but the rest of the queue is not pulled here; it
                // waits for the next MoveNext.
                isHandling = false;
                return;
            }

            // Every real message goes to the splash battle handler, which returns null for types
            // it does not accept.
            this.messageManager = splashBattle;

            string for_user_id = (string)message.notification_content["for_user_id"];
            // A message is shown only when a user is logged in and their id matches the recipient
            // in the content.
            if (userManager.LoggedinUser != null && userManager.LoggedinUser.id == for_user_id)
            {
                logger.Debug("Handling notification for user: {0}, in state: {1}", for_user_id, currentState.name);
                currentState.DisplayNotificationMessage(this.messageManager, message);
            }
            else
            {
                logger.Debug("Currently logged in user is not the expected recipient for the notification");
                // The message is dropped, and the queue waits for the next MoveNext.
                isHandling = false;
            }
        }
    }

}
