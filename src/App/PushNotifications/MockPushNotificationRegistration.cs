/*
 * Implements IPushNotificationRegistration without any platform calls: registering only writes a
 * debug line and never invokes the callback.
 */
using System;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.App.Services;
using Fenremex.App.Settings;
using Fenremex.Core.Threading;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.PushNotifications
{
    public class MockPushNotificationRegistration : IPushNotificationRegistration
    {
        SmartLogger logger = SmartLogger.GetLogger<MockPushNotificationRegistration> ();

        public void RegisterByPlatform(Action<string> callback = null)
        {
            logger.Debug ("RegisterPushNotificationByPlatform");
        }

        /// <summary>
        /// Deregistration has an empty body.
        /// </summary>
        public void DeregisterByPlatform()
        {
        }
    }
}
