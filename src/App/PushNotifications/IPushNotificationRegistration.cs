/*
 * Declares platform push registration and deregistration; the registration callback is optional.
 */
using System;

namespace Fenremex.App.PushNotifications
{
    public interface IPushNotificationRegistration
    {
        void RegisterByPlatform(Action<string> callback = null);

        void DeregisterByPlatform();
    }
}
