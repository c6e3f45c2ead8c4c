/*
 * Wraps a push payload JsonObject in a model that holds its notification_type as a string and the
 * whole payload as content.
 */
using SimpleJson;

namespace Fenremex.App.PushNotifications
{
    public class NotificationMessageModel
    {
        public string notification_type;
        public JsonObject notification_content;

        public static NotificationMessageModel DeserializeiOSJson(JsonObject jsonObj)
        {
            
            // Changes the caller's object in place: the alert text under aps is written to a
            // top-level "message" key, so the stored content carries it.
            jsonObj["message"] = ((JsonObject)jsonObj["aps"])["alert"].ToString();

            NotificationMessageModel model = new NotificationMessageModel ();
            model.notification_type = jsonObj["notification_type"].ToString ();
            model.notification_content = jsonObj;

            return model;
        }

        public static NotificationMessageModel DeserializeAndroidJson(JsonObject jsonObj)
        {
            NotificationMessageModel model = new NotificationMessageModel ();
            // Unlike the iOS path, the payload is stored exactly as received.
            model.notification_type = jsonObj["notification_type"].ToString ();
            model.notification_content = jsonObj;

            return model;
        }
    }
}
