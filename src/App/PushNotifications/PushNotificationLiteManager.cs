/*
 * Thin data-access layer over one shared SQLiteConnection, injected once and kept as a singleton,
 * for reading, inserting and deleting PushNotificationLite rows.
 */
using System.Collections.Generic;
using SQLite4Unity3d;
using System.Linq;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;

namespace Fenremex.App.PushNotifications
{
	[Singleton]
	public class PushNotificationLiteManager
	{
	
		private SQLiteConnection connection;	
		private SmartLogger logger = SmartLogger.GetLogger<PushNotificationLiteManager>();

		
		[Inject]
		public PushNotificationLiteManager(SQLiteConnection connection)
		{
			this.connection = connection;
		}
		
		
		public IEnumerable<PushNotificationLite> QueryById(string user_id)
		{
			// Returns the table query itself, so the SQL filter on user_lite_user_id runs only
			// when the caller enumerates the result.
			return connection.Table<PushNotificationLite>().Where( x=>x.user_lite_user_id == user_id);
		}
		
		
		public int Add(PushNotificationLite pushLite)
		{
			logger.Debug("Adding push: '{0} to PushNotificationLite database", pushLite.ToString());
			return connection.Insert(pushLite);	
		}
		
		public int Delete(PushNotificationLite pushLite)
		{
			// Deletes by primary key only, so an object that was never inserted (id still 0)
			// matches no row and the call returns 0.
			return connection.Delete<PushNotificationLite>(pushLite.id);
		}
		
		/// <summary>
		/// Used to delete push messages.
		/// </summary>
		public int DeleteAll()
		{
			return connection.DeleteAll<PushNotificationLite>();
		}
		
		
		
	}
}
