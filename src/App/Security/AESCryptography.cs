/*
 * Encrypts and decrypts strings with AES (Rijndael with its default 128-bit block) under a key
 * that must first be supplied through Initialize. Each encryption draws a fresh random IV and
 * produces Base64 of the IV followed by the ciphertext. Decryption splits that same layout apart,
 * so the two methods must stay in step. The class also keeps a fallback key as raw bytes in a file
 * under the persistent data path, creating it on first use and deleting it on request.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using SimpleJson;
using Fenremex.Core.Logging;
using UnityEngine;

namespace Fenremex.App.Security
{
	/// <summary>
	/// Common implementation of encryption and decryption using AES.
	/// </summary>
	public class AESCryptography : ISimpleCryptography
	{
        private static SmartLogger logger = SmartLogger.GetLogger<AESCryptography>();

		/// <summary>
		/// Holds the caller's array itself, not a copy. Both Encrypt and Decrypt refuse to run
		/// while it is null or empty.
		/// </summary>
		private byte[] key;

		public AESCryptography()
		{
			
		}
		public void Initialize(byte[] key) {
            this.key = key;
        }

        public string EncryptString(string plainText) {
            logger.Debug("Attempting to encrypt text of length: {0}", plainText == null ? 0 : plainText.Length);
            byte[] cipherBytes = this.Encrypt(plainText);
            // Example: "hello" is 5 UTF-8 bytes, padded to one 16-byte block; adding the 16-byte
            // IV gives 32 bytes, which Base64 turns into 44 characters.
            return Convert.ToBase64String( cipherBytes );
        }
        private byte[] Encrypt(string plainText) {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentException("Plain Text to encrypt is null or empty");

            if (key == null || key.Length == 0) {
              logger.Debug("Cryptography class may not have been initialized");
              throw new ArgumentException("Key is null or empty: Cryptography class may not have been initialized");
            }

            byte[] encryptedText;
            logger.Debug("Attempting to encrypt text of length: {0} with key of length: {1}", plainText.Length, key.Length);
            using (RijndaelManaged cryptoProvider = new RijndaelManaged()) {
                logger.Debug("Encrypting with: Mode: {0}, BlockSize: {1}, Padding: {2}", cryptoProvider.Mode, cryptoProvider.BlockSize, cryptoProvider.Padding);
                
                // Generate a random IV that is prepended to the output
                byte[] iv = this.GenerateInitializationVector();

                // The key length must be one Rijndael accepts, such as 16, 24 or 32 bytes, or
                // creating the encryptor throws.
                ICryptoTransform encryptor = cryptoProvider.CreateEncryptor(key, iv);
                
                // prepend IV to CipherText
                using (MemoryStream msEncrypt = new MemoryStream()) {
                    // The IV is written unencrypted ahead of the ciphertext, so the first 16 bytes
                    // of the output are the IV.
                    msEncrypt.Write(iv, 0, iv.Length);

                    logger.Debug("MemoryStream: {0} / {1} (Pos/Len)", msEncrypt.Position, msEncrypt.Length);

                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                        //  Write all data to the stream.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read only after the StreamWriter is disposed; disposing it also closes
                        // the CryptoStream and flushes the final padded block. ToArray still works
                        // on the closed MemoryStream.
                        encryptedText = msEncrypt.ToArray();
                    }
                }

            }

            return encryptedText;
        }
            

        public string DecryptString(string cipherText) {
            logger.Debug("Attempting to decrypt: {0}", cipherText);
            return this.Decrypt( Convert.FromBase64String(cipherText) );
        }
        private string Decrypt(byte[] cipherByteArray) {
        
            if (cipherByteArray == null || cipherByteArray.Length <= 0)
                throw new ArgumentNullException("Cipher Text to decrypt is null or empty");

            if (key == null || key.Length == 0) {
              logger.Debug("Cryptography class may not have been initialized");
              throw new ArgumentException("Key is null or empty: Cryptography class may not have been initialized");
            }

            // Declare the string used to hold the decrypted text.
            string plainText = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged cryptoProvider = new RijndaelManaged()) {
                using (MemoryStream msDecrypt = new MemoryStream(cipherByteArray)) {
                    
                    // 16 matches the IV length that Encrypt prepends (the default 128-bit block);
                    // everything after it is decrypted as ciphertext.
                    byte[] iv = new byte[16];
                    msDecrypt.Read(iv, 0, 16);
                    
                    logger.Debug("MemoryStream: {0} / {1} (Pos/Len)", msDecrypt.Position, msDecrypt.Length);

                    ICryptoTransform decryptor = cryptoProvider.CreateDecryptor(key, iv);

                    // Create the streams used for decryption.
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
                        // StreamReader detects the encoding and defaults to UTF-8, which matches
                        // the StreamWriter in Encrypt.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt)) {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plainText = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plainText;
        }
		
        /// <summary>
        /// keySize is in bytes and converted to bits, so 32 gives a 256-bit key. An existing file
        /// is returned as stored, whatever its length.
        /// </summary>
        public byte[] retrieveBackupKey(int keySize) {
            string strBackupKeyFilePath = string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, CryptographyManager.kPrivateKeyFile);
            if (!File.Exists (strBackupKeyFilePath)) {
                logger.Debug("Private key not found in persistent path");
                logger.Debug("Creating private key file in persistent path");
                byte[] key = this.GenerateEncryptionKey(keySize * 8);
                // Written before returning, so later calls read back this same key instead of
                // generating another.
                File.WriteAllBytes(strBackupKeyFilePath, key);
                return key;
            }
            logger.Debug("Found private key in persistent path");
            return File.ReadAllBytes (strBackupKeyFilePath);
        }
        
        // Encryption/Decryption helpers
        public byte[] GenerateEncryptionKey(int keySize) {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            // Takes bits, unlike retrieveBackupKey; assigning a size Rijndael does not support
            // throws.
            rijndaelCipher.KeySize = keySize;
            rijndaelCipher.GenerateKey();
            return rijndaelCipher.Key;
        }   
        
        public byte[] GenerateInitializationVector() {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.GenerateIV();
            logger.Debug("Generated IV with length: {0}", rijndaelCipher.IV.Length);
            return rijndaelCipher.IV;
        }
	
	/// <summary>
	/// Removes the file that retrieveBackupKey uses. The next call to it writes a new random key,
	/// and text encrypted under the old key no longer decrypts.
	/// </summary>
	public static void deleteAESKey(){
	    String strBackupKeyFilePath = String.Format ("{0}/{1}", Application.persistentDataPath, CryptographyManager.kPrivateKeyFile);
	    if (!File.Exists (strBackupKeyFilePath)) {
		logger.Debug("------ private key not found in persistent path");
	    }else{
		logger.Debug("----- deleting key in persistent path");
		File.Delete (strBackupKeyFilePath);
	    }
	}
	
	}
}
