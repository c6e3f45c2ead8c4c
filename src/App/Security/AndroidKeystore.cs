/*
 * Wraps static methods of a Java keystore class through Unity's JNI bridge, opening and disposing
 * a class handle on each call. Every key operation uses one fixed alias, so this class manages
 * only a single key.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Fenremex.Core.Logging;

namespace Fenremex.App.Security
{

	public class AndroidKeystore : IPlatformKeychain
	{
		private const string kClassName = "nl.fenremex.unity_keystore.UnityKeystoreWrapper";
		private const string kAliasName = "CryptographyDemoSecretKey";

		public AndroidKeystore() {
            
		}
	
        // To know the existing keys inside the keystore
        public string[] GetAllKeys() {
            string[] allKeys = new string[0];
            using (AndroidJavaClass clsUnityWrapper = new AndroidJavaClass(kClassName)) {
                allKeys = clsUnityWrapper.CallStatic<string[]>("getAllKeys");
            }
            return allKeys;
        }
	
        public void DeleteKey() {
            using (AndroidJavaClass clsUnityWrapper = new AndroidJavaClass(kClassName)) {
                clsUnityWrapper.CallStatic("deleteKey", kAliasName);
            }
        }
	
        public byte[] GetPrivateKey(int keySize) {
            byte[] aesKey = null;
            using (AndroidJavaClass clsUnityWrapper = new AndroidJavaClass(kClassName)) {
                // Get (and generate, if necessary) the AES key
                aesKey = clsUnityWrapper.CallStatic<byte[]>("getSecurityKey", kAliasName, keySize * 8);
            }
            return aesKey;
        }
    }
}
