/*
 * Abstracts the app's file storage. It locates the app, public and bundled-resource directories,
 * lists folders, and reads, writes, appends and deletes files, mostly as sync and async pairs.
 * Files are addressed by folder path plus file name. The encryption extensions use it by checking
 * existence, preparing the folder, and then reading and writing through it.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace GarmeRia.FileSystem.Common
{
    public interface IFileSystemMobile
    {
        string GetAppDirectory();
        string GetPublicDirectory();

        string GetBundledResourceUri();

        IEnumerable<DirectoryDesc> GetDirectoryDescriptions();

        string AppendFile(string folderPath, string fileName, string data);
        string AppendFile(string folderPath, string fileName, byte[] data);
        Task<string> AppendFileAsync(string folderPath, string fileName, string data);
        Task<string> AppendFileAsync(string folderPath, string fileName, byte[] data);
        Task<string> AppendLogAsync(string folderPath, string fileName, string data);
        bool CreateFolderPath(string folderPath);
        Task<bool> CreateFolderPathAsync(string folderPath);
        bool DirectoryDelete(string folderPath);
        Task<bool> DirectoryDeleteAsync(string folderPath);
        bool DirectoryExists(string folderPath);
        /// <summary>
        /// It returns nothing, so callers such as the encryption extensions check FileExists before
        /// deleting.
        /// </summary>
        void FileDelete(string folderPath, string fileName);
        bool FileExists(string folderPath, string fileName);
        FileStream GetFileReadStream(string folderPath, string fileName);
        IEnumerable<string> GetFolderDirectories(string folderPath);
        IEnumerable<string> GetFolderFiles(string folderPath);
        byte[] ReadFile(string folderPath, string fileName);
        Task<byte[]> ReadFileAsync(string folderPath, string fileName);
        byte[] ReadEmbededResource(string resourcePath);

        Task<byte[]> ReadEmbededResourceAsync(string resourcePath);
        byte[] ReadBundledResource(string file);
        Task<byte[]> ReadBundledResourceAsync(string file);
        /// <summary>
        /// The write methods return a string rather than a bool. The encryption extensions treat a
        /// null or empty result as failure.
        /// </summary>
        string WriteFile(string folderPath, string fileName,  string data);

        string WriteFile(string folderPath, string fileName, byte[] data);

        string WriteFile(string folderPath, string fileName, Stream data);

        Task<string> WriteFileAsync(string folderPath, string fileName, string data);
        Task<string> WriteFileAsync(string folderPath, string fileName, byte[] data);
        Task<string> WriteFileAsync(string folderPath, string fileName, Stream data);

        /// <summary>
        /// Unlike the other members, the sources are given as full paths, while the output is given
        /// as a folder plus a name.
        /// </summary>
        Task<bool> ZipFiles(string[] filesToZipFullPath, string outFolderPath, string outFileName);
    }
}
