/*
 * Symmetric encryption contract for bytes and strings, used by the file extensions.
 */
namespace GarmeRia.FileSystem.Common
{
    public interface IEncryptor
    {
        byte[] Encrypt(byte[] source);
        byte[] Encrypt(string source);

        byte[] Decrypt(byte[] source);
        string DecryptToString(byte[] source);

    }
}
