/*
 * Moves users saved in an older binary format into the UserLite store, once per device.
 * Construction runs the migration. Unless the PlayerPrefs flag MigratedLegacy is 1, each
 * savedusers*.bin file in the persistent data folder is deserialized into LoggedUser objects. A
 * locale code is chosen from the file name or from the stored language setting, and every user is
 * added as a row. LegacyUserBinder limits what the formatter may instantiate to the legacy user
 * types, strings and primitives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Fenremex.App.Login;
using Fenremex.Core.Io;
using Fenremex.Core.IOC;
using Fenremex.App.User;
using Fenremex.Core.Logging;
using System.Linq;
using UnityEngine;

namespace Fenremex.App.User
{
	[Singleton]
	public class MigrateLegacyUsers
	{
		static SmartLogger logger = SmartLogger.GetLogger<MigrateLegacyUsers> ();

		UserLiteManager userManager;

		[Inject]
		public MigrateLegacyUsers(UserLiteManager userLiteManager) {

			this.userManager = userLiteManager;

			TryMigrateLegacyUsers ();
		}

		void TryMigrateLegacyUsers()
		{
			int PlayerPrefsFlag = PlayerPrefs.GetInt ("MigratedLegacy", 0);

			if (PlayerPrefsFlag == 1) { // Legacy user manager
				logger.Debug ("------------ LegacyUserMigration already performed");
				return;
			}

			logger.Debug ("------------ TryMigrateLegacyUsers");

			string[] savedUserFiles = Directory.GetFiles (Application.persistentDataPath, "savedusers*.bin");

			// With no files found the flag is not set, so the check repeats on each construction.
			if (savedUserFiles.Length == 0) {
				logger.Debug (string.Format ("------------ No legacy data files found at path: {0}", Application.persistentDataPath));
				return;
			}

			logger.Debug (string.Format ("------------ Found: {0} existing user files", savedUserFiles.Length));

			for (int i = 0; i < savedUserFiles.Length; i++) {

                string savedUserFile = savedUserFiles[i];

				logger.Debug (string.Format ("------------ Deserializing file: {0}", savedUserFile));

				string fileName = Path.GetFileNameWithoutExtension (savedUserFile);

				// Names are split on underscores and the second part is the country initial:
				// savedusers_fr.bin gives fr and then fr-FR. A name with no underscore falls back
				// to the language index in PlayerPrefs.
				string[] split = fileName.Split (new char[] { '_' });
				string countryCode = string.Empty;
				if (split.Length > 1) // if an country code exists use it
				{
					string initial =  split [1];
					countryCode = MapInitalToCountryCode (initial);
				} 
				else {
					int lang = PlayerPrefs.GetInt ("language", -1);
					countryCode = MapIntToCountryCode (lang);
				}

				List<LoggedUser> loggedUsers = DeserializeLegacyUsers (savedUserFiles[i]);

				// One unreadable file stops the whole migration before the flag is set, so the
				// next run tries every file again.
				if (loggedUsers == null) {
					logger.Debug ("Could not migrate legacy users");
					return;
				}

				logger.Debug (string.Format ("------------ Migrating {0} users", loggedUsers.Count));

				for (int user_index = 0; user_index < loggedUsers.Count; user_index++) {

					LoggedUser loggedUser = loggedUsers [user_index];
					SaveLegacyUser (loggedUser, countryCode);
				}
			}

			// finally mark migration flag as succesfull
			PlayerPrefs.SetInt ("MigratedLegacy", 1);
		}

		List<LoggedUser> DeserializeLegacyUsers(string fileWithFullPath)
		{
			// The stream is closed in finally whether deserialization succeeds or throws; any
			// failure is logged and reported as null.
			FileStream saveFile = File.Open (fileWithFullPath, FileMode.Open);

			try {
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Binder = new LegacyUserBinder ();
				return (List<LoggedUser>)bf.Deserialize (saveFile);

			} 
			catch (SerializationException se) {
				logger.Debug ("Failed to deserialize SavedUserData. Reason: " + se.Message);
			}
			catch (Exception e) {
				logger.Debug ("Failed to deserilize user data. Reason: " + e.Message);
			}
			finally {
				saveFile.Close ();
			}

			return null;
		}

		void SaveLegacyUser(LoggedUser user, string countryCode = "")
		{
			// Legacy records carry no expiry, so the expiry is set to the migration time; migrated
			// users are stored as non-guests.
			int rowsAdded = this.userManager.Add (new UserLite () {
				user_id = user.id,
				country_id = countryCode,
				user_type = user.user_type,
				parent_user_id = user.parent_id,
				is_guest_account = 0,
				avatar_url = user.avatar_url,
				display_name = user.display_name,
				grade = user.grade,
				refresh_token = user.UserTokens.refresh_token,
				access_token = user.UserTokens.access_token,
				expires_at_datetime = DateTime.Now,
				last_updated = DateTime.Now.ToString()
			});

			if (rowsAdded > 0) {
				logger.Debug (string.Format ("Added user: {0}:{1} to SQLite table!", user.display_name, countryCode));
			} 
		}

		/// <summary>
		/// Maps the stored language index: -1, the default when no setting exists, gives undefined,
		/// and any unlisted index gives nl-NL.
		/// </summary>
		string MapIntToCountryCode(int countryInt )
		{
			switch (countryInt) {

			case(-1):

				return "undefined";

			case 2:

				return "pl-PL";

			case 4:

				return "fr-FR";

			case 0:

				return "en-US";

			case 3:

				return "zh-Hans-CN";

			default:

				return "nl-NL";

			}
		}

		/// <summary>
		/// Unknown initials also fall back to nl-NL.
		/// </summary>
		string MapInitalToCountryCode(string countryInitial )
		{
			switch (countryInitial) {

			case "pl":

				return "pl-PL";

			case "fr":

				return "fr-FR";

			case "us":

				return "en-US";

			case "cn":

				return "zh-Hans-CN";

			case "nl":

				return "nl-NL";

			default:

				break;

			}

			return "nl-NL";
		}

	}

	// restricts legacy deserialization to the types stored in the saved user files
	class LegacyUserBinder : SerializationBinder
	{
		/// <summary>
		/// Tries the assembly-qualified name first, then the bare type name, and throws for
		/// anything IsAllowed rejects, which aborts the Deserialize call.
		/// </summary>
		public override Type BindToType (string assemblyName, string typeName)
		{
			Type type = Type.GetType (string.Format ("{0}, {1}", typeName, assemblyName));
			if (type == null) {
				type = Type.GetType (typeName);
			}

			if (IsAllowed (type)) {
				return type;
			}

			throw new SerializationException (string.Format ("Type not allowed: {0}", typeName));
		}

		static bool IsAllowed (Type type)
		{
			if (type == null) {
				return false;
			}

			// Arrays are checked by element type, so string[] or int[] pass but arrays of other
			// types do not.
			if (type.IsArray) {
				return IsAllowed (type.GetElementType ());
			}

			return type == typeof(List<LoggedUser>)
				|| type == typeof(LoggedUser)
				|| type == typeof(Tokens)
				|| type == typeof(Membership)
				|| type == typeof(List<string>)
				|| type == typeof(string)
				|| type.IsPrimitive;
		}
	}

}
