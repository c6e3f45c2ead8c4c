/*
 * Opens the app's SQLite database under Application.persistentDataPath and brings its schema up to
 * date before the connection is handed out. On first run the constructor copies a bundled database
 * out of the Android package and stamps it as the latest version. It then opens the connection and
 * calls CheckMigration, which runs, in ascending order, each SQL step above the version stored in
 * PlayerPrefs. With IsStaging set, the file name and the version key both gain a staging_ prefix,
 * so the two setups keep separate data and version counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using SQLite4Unity3d;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;

namespace Fenremex.App
{
	[SingletonModule]
	public class DatabaseManager
	{
		/// <summary>
		/// Maps each schema version to the SQL that reaches it from the version before, with
		/// version 1 as the baseline that has no step. Keys must run without gaps, because
		/// CheckMigration looks up every version from one past the stored version up to the
		/// highest.
		/// </summary>
		private readonly Dictionary<int, string> DB_MIGRATION_MAP = new Dictionary<int, string>
		{
			{ 1, string.Empty },
			{ 2, "CREATE TABLE \"PushNotificationLite\" (`id` INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, `user_lite_id` INTEGER NOT NULL, `user_lite_user_id` TEXT NOT NULL, `date_time` TEXT, `status` INTEGER NOT NULL, `message` STRING NOT NULL)" },
			{ 3, "ALTER TABLE UserLite ADD COLUMN `secure` INTEGER NOT NULL DEFAULT 0" }
		};

		private const string kDbName = "FenremexUser.db";
		private const string kDatabaseVersionKey = "DatabaseVersion";

		private SQLiteConnection _connection;
		private readonly IConfiguration config;
		private readonly string dbName;
		private readonly string dbVersionKey;

		[Inject]
		public DatabaseManager([Inject] IConfiguration config)
        {
			this.config = config;
			dbName = config.IsStaging ? "staging_"+kDbName : kDbName;
			dbVersionKey = config.IsStaging ? "staging_" + kDatabaseVersionKey : kDatabaseVersionKey;
			var dbPath = string.Empty;

			var filepath = string.Format("{0}/{1}", Application.persistentDataPath, dbName);
            if (!File.Exists(filepath))
            {
                logger.Debug("------ DB does not exist in persistent path");
                logger.Debug("------ Creating DB file in persistent path");

                // The package file is read under kDbName even when the target file name carries
                // the staging prefix.
                var loadDB = new UnityEngine.WWW("jar:file://" + Application.dataPath + "!/assets/" + kDbName);  // this is the path to your StreamingAssets in android

                // Spins until the read ends, blocking the constructor and its caller meanwhile.
                while (!loadDB.isDone)
                {
                }
                // then save to Application.persistentDataPath
                File.WriteAllBytes(filepath, loadDB.bytes);

                logger.Debug("------ Streaming Assets path: {0} ", loadDB);
                logger.Debug("------ Database written to: {0}", filepath);

                // A fresh copy counts as fully migrated, so CheckMigration runs no steps on it.
                PlayerPrefs.SetInt(dbVersionKey, DB_MIGRATION_MAP.Keys.Max());
            }
            dbPath = filepath;

            _connection = new SQLiteConnection (dbPath);
			CheckMigration();
			logger.Debug ("----- Final DB PATH:{0}, DB NAME: {1}", Application.persistentDataPath, dbName);
		}

		#region logger
		private static readonly SmartLogger logger = SmartLogger.GetLogger<DatabaseManager>();
		#endregion

		#region DB access
		[Singleton]
		[Provides]
		public SQLiteConnection ProvideSQLiteConnection()
		{
			return _connection;
		}
		#endregion
		#region DB migration

	    public void CheckMigration()
	    {
		    logger.Debug("--------- Checking if database migration is required");
		    var userDBVersion = PlayerPrefs.GetInt(dbVersionKey, 1);
		    var latestDBVersion = DB_MIGRATION_MAP.Keys.Max();
		    logger.Debug("---------- User database version: {0}", userDBVersion.ToString());
		    logger.Debug("---------- Latest database version: {0}", latestDBVersion.ToString());
		    if (userDBVersion == latestDBVersion)
		    {
			    logger.Debug("--------- Database migration not required");
			    return;
		    }
		    logger.Debug("--------- Database migration required");

		    // Starts one past the stored version, so stored 1 and latest 3 run steps 2 and then 3.
		    for (var i = ++userDBVersion; i <= latestDBVersion; i++)
		    {
			    var dbOperation = DB_MIGRATION_MAP[i];
			    logger.Debug("Applying: DB Version: {0}, Command: {1}", i, dbOperation);
			    ExecuteDatabaseOperation(dbOperation);
		    }

		    // Written only after every step has run, so an exception from a step leaves the stored
		    // version unchanged.
		    PlayerPrefs.SetInt(dbVersionKey, latestDBVersion);
		    logger.Debug("--------- Database migration successful. DatabaseVersion set at: {0}", latestDBVersion);
	    }

	    private void ExecuteDatabaseOperation(string dbOperation)
	    {
		    if (string.IsNullOrEmpty(dbOperation))
		    {
			    return;
		    }
		    _connection.Execute(dbOperation);
	    }
		#endregion
	}
}
