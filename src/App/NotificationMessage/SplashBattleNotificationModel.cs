/*
 * Holds one battle notification's fields and turns them into a PushNotificationLite, whose message
 * is this whole object serialized to JSON and whose date is the notification time as text.
 */
using System;
using Fenremex.Core;
using Fenremex.Core.Exceptions;
using Fenremex.Core.Extensions;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Scripting;


namespace Fenremex.App.NotificationMessage
{
	public class SplashBattleNotificationModel
	{
		public DateTime notification_time;
		public string notification_type;
		public string for_user_id;
		public string opponent_user_id;
		
		Fenremex.App.PushNotifications.PushNotificationLite pushLite;
		public Fenremex.App.PushNotifications.PushNotificationLite GetPushLite()
		{
			// The lite object is built on the first call and then cached, so field changes made
			// after that first call do not reach the returned message.
			return pushLite ?? (pushLite = new App.PushNotifications.PushNotificationLite() {
				date_time = notification_time.ToString(),
				message = SimpleJson.SimpleJSON.SerializeObject(this),
				status = 0,
			});
		}
	}
}
