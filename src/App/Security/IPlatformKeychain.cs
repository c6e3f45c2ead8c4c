/*
 * Declares a keychain that lists keys, deletes a key and returns a private key of a given size.
 */
namespace Fenremex.App.Security
{
	public interface IPlatformKeychain
	{
        string[] GetAllKeys();
        void DeleteKey();
		byte[] GetPrivateKey(int keySize);
	}
}
