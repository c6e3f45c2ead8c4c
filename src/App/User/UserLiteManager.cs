/*
 * Stores UserLite rows in a SQLite table through the injected connection and encrypts tokens on
 * each write. Add and Update run Encrypt on the passed object first, so that object itself ends up
 * holding ciphertext and a secure flag recording whether encryption worked. Reads filter on user
 * and country ids and return rows as stored; UserManager decrypts them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Fenremex.App.Security;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using SQLite4Unity3d;

namespace Fenremex.App.User
{

    [Singleton]
    public class UserLiteManager
    {

        private SQLiteConnection connection;
        private CryptographyManager cryptographyManager;
        private SmartLogger logger = SmartLogger.GetLogger<UserLiteManager>();

        [Inject]
        public UserLiteManager(SQLiteConnection connection, CryptographyManager cryptographyManager)
        {
            this.connection = connection;
            this.cryptographyManager = cryptographyManager;
        }

        public UserLite QueryByID(string user_id, string country_id)
        {
            // Returns null when no row matches both ids.
            return connection.Table<UserLite>().Where(x => x.user_id == user_id && x.country_id == country_id).FirstOrDefault();
        }


        public IEnumerable<UserLite> QueryByCounty(string country_id)
        {
            // The query is not run here; it executes each time the result is enumerated.
            return connection.Table<UserLite>().Where(x => x.country_id == country_id);
        }

        public int Add(UserLite user)
        {
            logger.Debug("Adding user: '{0} to UserLite database", user.ToString());
            Encrypt(user);
            return connection.Insert(user);
        }

        public int Update(UserLite user)
        {
            logger.Debug("Updating user: '{0} in UserLite database", user.ToString());
            Encrypt(user);
            return connection.InsertOrReplace(user);
        }

        public int Delete(UserLite user)
        {
            // Deletes by the row's id key only, so the other fields of user do not matter.
            return connection.Delete<UserLite>(user.id);
        }

        public int DeleteAll()
        {
            return connection.DeleteAll<UserLite>();
        }

        /// <summary>
        /// Empty tokens stay empty. Both ciphertexts are assigned only after both succeed, so an
        /// EncryptionException leaves the tokens as they were with secure false. UserManager later
        /// finds such rows by that flag and runs Update on them, which encrypts again.
        /// </summary>
        public void Encrypt(UserLite user)
        {
            string accessToken = string.Empty;
            string refreshToken = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(user.access_token))
                    accessToken = cryptographyManager.EncryptString(user.access_token);
                if (!string.IsNullOrEmpty(user.refresh_token))
                    refreshToken = cryptographyManager.EncryptString(user.refresh_token);

                user.access_token = accessToken;
                user.refresh_token = refreshToken;
                user.secure = true;
            }
            catch (EncryptionException e)
            {
                logger.Error("Error encrypting user data: {0}", e);
                user.secure = false;
            }
        }
    }
}
