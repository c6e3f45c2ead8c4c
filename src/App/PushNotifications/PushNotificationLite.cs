/*
 * Row model for locally stored push notifications, mapped to a SQLite table by SQLite4Unity3d; the
 * database fills the id column on insert.
 */
namespace Fenremex.App.PushNotifications
{
	public class PushNotificationLite
	{
		public PushNotificationLite()
		{
		}
		
		[SQLite4Unity3d.PrimaryKey, SQLite4Unity3d.AutoIncrement]
		public int id {get; set;}
		public int user_lite_id {get;set;}
		public string user_lite_user_id {get;set;}
		public string date_time {get;set;}
		public int status {get; set;}
		public string message {get;set;}
		

		[SQLite4Unity3d.Ignore]
		public message_status messageStatus {
			get { 
				return (message_status)this.status; 
			}
		}
		
		public override string ToString ()
		{
			return string.Format ("[PushNotificationLite: id={0}, userLite_id={1}, userLite_user_id={2}, date_time={3}, status={4}, message={5}, messageStatus={6}]", id, user_lite_id, user_lite_user_id, date_time, status, message, messageStatus);
		}
		
		
	}
}
