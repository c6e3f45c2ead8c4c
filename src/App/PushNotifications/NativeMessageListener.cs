using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.PushNotifications
{    
    public class NativeMessageListener : MonoBehaviourV2
    {
        private bool notificationManagerActive = false;
        private Queue<NotificationMessageModel> queuedNotifications;

        public NativeMessageListener()
        {
            queuedNotifications = new Queue<NotificationMessageModel>();
        }

        public void RegisteredRemoteNotifications(string jsonStr)
        {
            logger.Debug("OnMessageReceived. Token {0}", jsonStr);

            PushNotificationJsonWrapper messge = SimpleJSON.DeserializeObject<PushNotificationJsonWrapper> (jsonStr);

            ReceivedMessageWithToken (messge.message_token);

            JsonObject json = (JsonObject)messge.message_payload;

            if (json.TryGetValue ("token", out object token))
            {
                logger.Debug ("deviceToken: {0}", (string)token);
                bus.Publish (PushNotificationSignals.cmd_Registered, (string)token);
            }
        }

        public void ReceivedRemoteNotification(string jsonStr)
        {
            ePlatform platform = ePlatform.EDITOR;

#if UNITY_ANDROID
            platform = ePlatform.ANDROID;
#elif UNITY_IPHONE
            platform = ePlatform.IOS;
#endif

            ReceivedRemoteNotification (jsonStr, platform);
        }

        public void ReceivedRemoteNotification(string jsonStr, ePlatform platform)
        {
            logger.Debug ("ReceivedRemoteNotification: {0}", jsonStr);

            PushNotificationJsonWrapper messge = SimpleJSON.DeserializeObject<PushNotificationJsonWrapper> (jsonStr);

            ReceivedMessageWithToken (messge.message_token);
            NotificationMessageModel notification = null;

            JsonObject payload = (JsonObject)messge.message_payload;

            if (!payload.ContainsKey ("notification_type"))
            {
                return;
            } 

            if (platform == ePlatform.ANDROID)
            {
                notification = NotificationMessageModel.DeserializeAndroidJson ((JsonObject)messge.message_payload);
            } 
            else if (platform == ePlatform.IOS)
            {
                notification = NotificationMessageModel.DeserializeiOSJson ((JsonObject)messge.message_payload);
            }

            // if notification manager isn't active, queue the notification
            if( !this.notificationManagerActive ) {
                this.queuedNotifications.Enqueue(notification);
                logger.Debug("Enquing notification of type: {0}", notification.notification_type);
                logger.Debug("Queue size: {0}", queuedNotifications.Count);
            } else {
                bus.Publish(PushNotificationSignals.cmd_Received, notification);    
            }
        }

        [Subscribe("model://notification-message-manager/updated")]
        public void OnNotificationMessageManagerAwake(bool active) {
            this.notificationManagerActive = active;
            if(active) {
                if(this.queuedNotifications.Count > 0) {
                    while(this.queuedNotifications.Count > 0) {
                        logger.Debug("Dequeing notification...");
                        bus.Publish(PushNotificationSignals.cmd_Received, this.queuedNotifications.Dequeue());        
                    }
                } else {
                    bus.Publish(PushNotificationSignals.cmd_Received, null);                            
                }
            }
        }

        void ReceivedMessageWithToken(string messageToken)
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            GCM.NotifyAndroidMessageReceived (messageToken);
#endif
        }
    }

}
