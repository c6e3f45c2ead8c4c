/*
 * Connects push registration on Android to a native Java plugin. RegisterByPlatform passes the
 * sender id to GCM.Register, which calls the Java wrapper's static register method, and then hands
 * the same id to AppsFlyer. The GCM helper opens a fresh AndroidJavaClass handle for each call and
 * releases it through using, so no native handle is kept between calls.
 */
using System;
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;

namespace Fenremex.App.PushNotifications
{
    public class AndroidPushNotificationRegistration : IPushNotificationRegistration
    {
        string googleConsoleProjectId = "YOUR_GCM_SENDER_ID";
        SmartLogger logger = SmartLogger.GetLogger<AndroidPushNotificationRegistration>();

        public void RegisterByPlatform(Action<string> callback = null)
        {
            
            logger.Debug ("RegisterPushNotificationByPlatform");

            // This check only writes a debug line; the two calls below still run with the empty or
            // null value. The callback parameter is never invoked.
            if (string.IsNullOrEmpty (googleConsoleProjectId))
            {
                logger.Debug ("Sender Id is null");
            }

            GCM.Register (googleConsoleProjectId);
            AppsFlyer.setGCMProjectNumber (googleConsoleProjectId);
        }

        public void DeregisterByPlatform()
        {
            GCM.Unregister ();
        }
    }

    public class GCM
    {
        /// <summary>
        /// Fully qualified Java class name that each AndroidJavaClass call in this helper resolves.
        /// </summary>
        private const string CLASS_NAME = "nl.fenremex.unity_gcm.UnityGCMWrapper";
        protected static SmartLogger logger = SmartLogger.GetLogger<GCM>();

        public static void Register(params string[] senderId)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass (CLASS_NAME))
            {
                // Several sender ids go to Java as one comma-separated string, so Register("a",
                // "b") sends "a,b".
                var sender = string.Join (",", senderId);
                cls.CallStatic("register", sender);
            }
        }

        public static void Unregister()
        {
            // Outside Android this method does nothing, while Register and
            // NotifyAndroidMessageReceived make no such platform check.
            if(Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass cls = new AndroidJavaClass (CLASS_NAME))
                {
                    cls.CallStatic("unregister");
                }
            }
        }

        public static void NotifyAndroidMessageReceived(string token)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass(CLASS_NAME))
            {
                cls.CallStatic("unityReceivedMessageWithToken", token);
            }
        }
    }
}
