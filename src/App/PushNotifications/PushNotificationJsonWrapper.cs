/*
 * Holds a decoded native push message: its token and its untyped payload.
 */
using System;

namespace Fenremex.App.PushNotifications
{
    public class PushNotificationJsonWrapper
    {
        public string message_token;
        public Object message_payload;
    }
}
