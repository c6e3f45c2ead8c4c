/*
 * Topic strings for the message bus shared with native code. cmd_Registered and cmd_WriteToLocalDB
 * equal the topics PushNotificationManager subscribes to, so changing one value without the other
 * breaks that subscription.
 */
namespace Fenremex.App.PushNotifications {

	public class PushNotificationSignals {
		
		//signals triggered by Native or used for Native
		public const string cmd_Registered = "cmd://push-notifications/registered";
		public const string cmd_Received = "cmd://push-notifications/received";
		public const string cmd_Error = "cmd://push-notifications/error";

		public const string cmd_SendQueuedNotifications = "cmd://push-notifications/send-queued-notifications";
		public const string cmd_WriteToLocalDB = "cmd://push-notifications/write-to-database";

		//signals triggered by native only
		public const string cmd_PopUpMessage_Show = "cmd://push-notifications/show";
		public const string cmd_PopUpMessage_Close = "cmd://push-notifications/close";
		public const string cmd_Message_Handled = "cmd://push-notifications/handled";
	}
}
