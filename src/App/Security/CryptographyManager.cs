/*
 * Holds the 32-byte key used for AES encryption of strings and offers encrypt and decrypt calls
 * that wrap any failure in EncryptionException or DecryptionException. The constructor picks the
 * AES implementation and the Android keystore, then loads the key through GetPrivateKey.
 * GetPrivateKey prefers the keystore. If the keystore returns nothing, it falls back to a key file
 * in the persistent data folder and sets a PlayerPrefs flag so later calls go straight to that
 * file. CryptographyUtils reads that file, replacing it with a newly generated key when it is
 * missing or the wrong size.
 */
using System;
using System.IO;
using UnityEngine;

using Fenremex.Core.Logging;
using Fenremex.Core.Io;
using Fenremex.Core.IOC;

namespace Fenremex.App.Security
{
    [SingletonModule]
    public class CryptographyManager
    {
        public static readonly string kPrivateKeyFile = "privatekey";
        public static readonly string kBackupKeyPlayerPrefs = "backup_key";

        private static SmartLogger logger = SmartLogger.GetLogger<CryptographyManager>();

        private ISimpleCryptography cryptography;

        private IPlatformKeychain platformKeychain;
        public enum SupportedKeyByteSizes
        {
            SIXTEEN = 16,
            THIRTY_TWO = 32,
        }

        [Inject]
        public CryptographyManager()
        {
            logger.Debug( "CryptographyManager constructor");

            cryptography = new AESCryptography ();

            platformKeychain = new AndroidKeystore ();

            cryptography.Initialize (GetPrivateKey ());
        }

        public void GetAllKeys(){
            platformKeychain.GetAllKeys ();
        }

        public void DeleteKey(){
            platformKeychain.DeleteKey ();
        }

        public byte[] GetPrivateKey(){
			// Once the flag is set, GetPrivateKey no longer consults the keystore, even if it
			// would now succeed.
			if (PlayerPrefs.HasKey (kBackupKeyPlayerPrefs) && PlayerPrefs.GetInt (kBackupKeyPlayerPrefs, 0) == 1) {
                logger.Debug( "Using backup key");
				return CryptographyUtils.retrieveBackupKey (cryptography, 32);
			}

			// Get key from platform keychain
			byte[] keyBytes = platformKeychain.GetPrivateKey (32);

			// A null or empty result from the keystore counts as failure; the fallback key is read
			// or created and the flag is recorded so the choice sticks.
			if (keyBytes == null || keyBytes.Length == 0) {
				logger.Warning( "Could not retrieve secretKey");
				logger.Debug( "Reverting to backup key");

				keyBytes = CryptographyUtils.retrieveBackupKey (cryptography, 32);
				PlayerPrefs.SetInt (kBackupKeyPlayerPrefs, 1);
			}

			logger.Debug( "Retrieved key of length: {0}", keyBytes.Length );

			// A wrong length is only logged; the key is still returned and passed to Initialize.
			if (keyBytes.Length != 32) {
				logger.Error( "Expected key of length 32, got length {0}", keyBytes.Length );
			}

			return keyBytes;
		}

        /// <summary>
        /// Any exception from the AES layer is rewrapped with the original kept as the inner
        /// exception, so callers catch one type per direction.
        /// </summary>
        public string EncryptString(string plainText) {
            try {
                return this.cryptography.EncryptString(plainText);
            } catch (Exception e) {
                throw new EncryptionException("Error encrypting string", e);
            }
        }

        public string DecryptString(string cipherText) {
            try {
                return this.cryptography.DecryptString( cipherText );
            } catch (Exception e) {
                throw new DecryptionException( "Error decrypting string", e );
            }
        }
    }


    #region Cryptography Utility Classes

    public class EncryptionException : Exception {
        public EncryptionException() { }
        public EncryptionException(String message) : base(message) { }
        public EncryptionException(String message, Exception inner) : base(message, inner) { }
    }

    public class DecryptionException : Exception {
        public DecryptionException() { }
        public DecryptionException(String message) : base(message) { }
        public DecryptionException(String message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// File-based key store for the backup path: the key is kept as raw bytes at
    /// persistentDataPath/privatekey.
    /// </summary>
    public class CryptographyUtils {

        public enum SupportedKeyByteSizes
        {
            SIXTEEN = 16,
            THIRTY_TWO = 32,
        }

        private static readonly string kPrivateKeyFile = "privatekey";

        private static SmartLogger logger = SmartLogger.GetLogger<CryptographyUtils>();

        public static byte[] retrieveBackupKey( ISimpleCryptography simpleCryptography, int keySize )
        {
            string file = string.Format("{0}/{1}", Application.persistentDataPath, kPrivateKeyFile);

            if (File.Exists(file)) {
                byte[] storedKey = File.ReadAllBytes(file);
                // A stored key of any other size, for example 16 bytes when 32 are asked for, is
                // discarded and overwritten with a fresh one.
                if (storedKey.Length == keySize) {
                    return storedKey;
                }
                logger.Warning("Stored backup key has unexpected length {0}, generating a new one", storedKey.Length);
            }

            byte[] key = generateBackupKey(simpleCryptography, keySize);
            File.WriteAllBytes(file, key);
            return key;
        }

        public static void deleteBackupKey()
        {
            string file = string.Format("{0}/{1}", Application.persistentDataPath, kPrivateKeyFile);

            if (!File.Exists(file)) {
                logger.Debug("------ private key not found in persistent path");
                return;
            }

            logger.Debug("----- deleting key in persistent path");

            File.Delete(file);
        }

        private static byte[] generateBackupKey(ISimpleCryptography simpleCryptography, int keySize)
        {
            // keySize is in bytes while the generator takes bits, so 32 bytes becomes 256.
            return simpleCryptography.GenerateEncryptionKey(keySize * 8);
        }
    }

    #endregion
}
