/*
 * Declares string encryption and decryption, setup with a key, and generation of keys of a given
 * size and of initialization vectors.
 */
namespace Fenremex.App.Security
{
    public interface ISimpleCryptography
    {
        void Initialize(byte[] key);
        string EncryptString(string plainText);
        string DecryptString(string cipherText);
        byte[] GenerateEncryptionKey(int keySize);
        byte[] GenerateInitializationVector();
    }
}
