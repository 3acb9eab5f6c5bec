/*
 * Extension methods that encrypt or decrypt one whole file into another through an
 * IFileSystemMobile. Both methods take the same steps: return false and change nothing if the
 * source is missing, delete any existing destination, create the destination folder, read the full
 * source into memory, transform it, and write it out.
 */
using System.Threading.Tasks;

namespace GarmeRia.FileSystem.Common
{
    public static class Extensions
    {
        public static async Task<bool> EncryptFileAsync(this IEncryptor encryptor, IFileSystemMobile fileSystem,
            string srcFolder, string srcFile, string destFolder, string destFile)
        {
            var rv = false;
            if (fileSystem.FileExists(srcFolder, srcFile))
            {
                // Because the old file is removed first, a transform or write that throws leaves
                // no destination file instead of stale content.
                if (fileSystem.FileExists(destFolder, destFile))
                    fileSystem.FileDelete(destFolder, destFile);

                if (!fileSystem.DirectoryExists(destFolder))
                    fileSystem.CreateFolderPath(destFolder);

                var bdatzip = await fileSystem.ReadFileAsync(srcFolder, srcFile);
                var encbdatzip = encryptor.Encrypt(bdatzip);
                // Success depends only on the write returning a non-null, non-empty string.
                // Exceptions from the read or the encryptor reach the caller.
                rv = !string.IsNullOrEmpty(await fileSystem.WriteFileAsync(destFolder, destFile, encbdatzip));
            }
            return rv;
        }

        public static async Task<bool> DecryptFileAsync(this IEncryptor encryptor, IFileSystemMobile fileSystem, string srcFolder, 
            string srcFile, string destFolder, string destFile)
        {
            var rv = false;
            if (fileSystem.FileExists(srcFolder, srcFile))
            {
                if (fileSystem.FileExists(destFolder, destFile))
                    fileSystem.FileDelete(destFolder, destFile);

                if (!fileSystem.DirectoryExists(destFolder))
                    fileSystem.CreateFolderPath(destFolder);

                var bdatzip = await fileSystem.ReadFileAsync(srcFolder, srcFile);
                var decbdatzip = encryptor.Decrypt(bdatzip);
                rv = !string.IsNullOrEmpty(await fileSystem.WriteFileAsync(destFolder, destFile, decbdatzip));
            }
            return rv;
        }

    }

}
