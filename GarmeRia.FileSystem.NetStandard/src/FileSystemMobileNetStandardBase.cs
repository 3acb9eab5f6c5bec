/*
 * Implements the app's file-system interface on top of System.IO for .NET Standard, and leaves the
 * platform folder locations and the reading of bundled resources to subclasses. Most operations
 * are synchronous methods that join a folder and a file name with Path.Combine. Their Async
 * partners mostly run the synchronous method on the thread pool, but the Stream write and
 * byte-array append versions use asynchronous stream I/O instead. Failures are mostly logged
 * through Log.Error and turned into results rather than thrown: null byte arrays, empty path
 * strings or false. The class holds no fields, so its methods have no required call order.
 */
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.FileSystem.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.FileSystem.NetStandard
{
    public abstract class FileSystemMobileNetStandardBase : IFileSystemMobile
    {
        abstract public string GetAppDirectory();

        abstract public string GetPublicDirectory();

        abstract public string GetBundledResourceUri();

        abstract public byte[] ReadBundledResource(string file);

        /// <summary>
        /// Builds the path one segment at a time from the root separator and creates each missing
        /// level, so a relative input such as "a/b" is treated as "/a/b" on a system whose
        /// separator is '/'. Empty segments from leading, doubled or trailing separators are
        /// skipped. Any exception, including a null folderPath, returns false, and the folders
        /// created before the failure are kept.
        /// </summary>
        public bool CreateFolderPath(string folderPath)
        {
            try
            {
                var sb = new StringBuilder();
                var folders = folderPath.Split(Path.DirectorySeparatorChar);

                // Starting with the separator makes the first probed path "/a" rather than "a",
                // which anchors every level at the root.
                sb.Append(Path.DirectorySeparatorChar);
                foreach (var folder in folders)
                {
                    if (string.IsNullOrEmpty(folder))
                        continue;

                    sb.Append(folder);
                    if (!this.DirectoryExists(sb.ToString()))
                        Directory.CreateDirectory(sb.ToString());
                    // The separator is added only after the existence check, so the check and
                    // CreateDirectory see "/a/b" and not "/a/b/".
                    sb.Append(Path.DirectorySeparatorChar);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<bool> CreateFolderPathAsync(string folderPath)
        {
            // Same result as CreateFolderPath, but the blocking directory calls run on a
            // thread-pool thread.
            return await Task.Run(() =>
            {
                return CreateFolderPath(folderPath);
            });
        }

        /// <summary>
        /// Lists every Environment.SpecialFolder whose path resolves on the current platform, keyed
        /// by the enum name. The query is lazy, so Environment.GetFolderPath is called again each
        /// time the result is enumerated.
        /// </summary>
        public IEnumerable<DirectoryDesc> GetDirectoryDescriptions()
        {
            return Enum.GetValues(typeof(Environment.SpecialFolder))
                .Cast<Environment.SpecialFolder>()
                .Select(s => new DirectoryDesc(s.ToString(), Environment.GetFolderPath(s))).Where((d) => { return !string.IsNullOrEmpty(d.Path); });
        }

        /// <summary>
        /// Returns full subdirectory paths from one level only. A missing folder gives an empty
        /// list rather than an exception.
        /// </summary>
        public IEnumerable<string> GetFolderDirectories(string folderPath)
        {
            var result = new List<string>();

            if (this.DirectoryExists(folderPath) == true)
            {
                var subPaths = Directory.GetDirectories(folderPath);
                if (subPaths != null)
                    result.AddRange(subPaths);
            }
            return result;
        }

        /// <summary>
        /// Returns full file paths from this folder only, without recursing. A missing folder gives
        /// an empty list.
        /// </summary>
        public IEnumerable<string> GetFolderFiles(string folderPath)
        {
            var result = new List<string>();

            if (this.DirectoryExists(folderPath) == true)
            {
                var files = Directory.GetFiles(folderPath);
                if (files != null)
                    result.AddRange(files);
            }
            return result;
        }

        /// <summary>
        /// Deletes recursively, with all contents. Returns false only when the folder does not
        /// exist. Errors during the delete are not caught and reach the caller.
        /// </summary>
        public bool DirectoryDelete(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath, true);
                return true;
            }

            return false;
        }

        public async Task<bool> DirectoryDeleteAsync(string folderPath)
        {
            return await Task.Run(() =>
            {
                return DirectoryDelete(folderPath);
            });
        }

        public bool DirectoryExists(string folderPath)
        {
            return Directory.Exists(folderPath);
        }

        /// <summary>
        /// Does nothing when the file is absent, so calling it twice is harmless.
        /// </summary>
        public void FileDelete(string folderPath, string fileName)
        {
            if (FileExists(folderPath, fileName))
            {
                File.Delete(Path.Combine(folderPath, fileName));
            }
        }

        public bool FileExists(string folderPath, string fileName)
        {
            return File.Exists(Path.Combine(folderPath, fileName));
        }

        /// <summary>
        /// Throws if the file is missing. The caller owns the returned stream and must dispose it.
        /// </summary>
        public FileStream GetFileReadStream(string folderPath, string fileName)
        {
            return File.OpenRead(Path.Combine(folderPath, fileName));
        }

        /// <summary>
        /// Copies the whole file into memory, so its size is limited by available memory. Returns
        /// null after logging on any failure, including a missing file, so callers must check for
        /// null.
        /// </summary>
        public byte[] ReadFile(string folderPath, string fileName)
        {
            try
            {
                using (var stream = GetFileReadStream(folderPath, fileName))
                {
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error while reading file " + fileName + " at " + folderPath, e);
                return null;
            }
        }

        public async Task<byte[]> ReadFileAsync(string folderPath, string fileName)
        {
            return await Task.Run(() =>
            {
                return ReadFile(folderPath, fileName);
            });
        }

        /// <summary>
        /// Finds the assembly that holds the resource through AssemblyHelpers, then copies the
        /// resource stream into memory. When the resource name is not found,
        /// GetManifestResourceStream returns null. CopyTo on that null stream then throws, and the
        /// catch block turns this into a logged null result.
        /// </summary>
        public byte[] ReadEmbededResource(string resourcePath)
        {
            try
            {
                using (var stream = AssemblyHelpers.GetAssemblyForResource(resourcePath).GetManifestResourceStream(resourcePath))
                {
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error while reading resource " + resourcePath, e);
                return null;
            }
        }

        public async Task<byte[]> ReadEmbededResourceAsync(string resourcePath)
        {
            return await Task.Run(() =>
            {
                return ReadEmbededResource(resourcePath);
            });
        }

        public async Task<byte[]> ReadBundledResourceAsync(string file)
        {
            return await Task.Run(() =>
            {
                return ReadBundledResource(file);
            });
        }

        /// <summary>
        /// Shortens each path segment longer than 18 characters to its first 5 characters, "...",
        /// and its last 8. For example, a 20-character folder name becomes 16 characters: 5 + 3 +
        /// 8. A null path gives an empty description path.
        /// </summary>
        private static DirectoryDesc CreateDirectoryDesc(string key, string path)
        {
            var descPath = path == null ? "" : string.Join(Path.DirectorySeparatorChar.ToString(), path.Split(Path.DirectorySeparatorChar).Select((s) => { return s.Length > 18 ? s.Substring(0, 5) + "..." + s.Substring(s.Length - 8, 8) : s; }));

            return new DirectoryDesc(key, descPath);
        }

        /// <summary>
        /// Replaces the file: an existing file is deleted before the bytes are written. Returns the
        /// full path on success and an empty string after logging on failure.
        /// </summary>
        public string WriteFile(string folderPath, string fileName, byte[] data)
        {
            try
            {
                var fullPath = Path.Combine(folderPath, fileName);

                if (FileExists(folderPath, fileName))
                    File.Delete(fullPath);

                File.WriteAllBytes(fullPath, data);

                return fullPath;
            }
            catch (Exception e)
            {
                Log.Error("Error while writing file " + fileName + " at " + folderPath, e);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same replace-then-write contract as the byte overload, using File.WriteAllText's default
        /// encoding.
        /// </summary>
        public string WriteFile(string folderPath, string fileName, string data)
        {
            try
            {
                var fullPath = Path.Combine(folderPath, fileName);

                if (FileExists(folderPath, fileName))
                    File.Delete(fullPath);

                File.WriteAllText(fullPath, data);

                return fullPath;
            }
            catch (Exception e)
            {
                Log.Error("Error while writing file " + fileName + " at " + folderPath, e);
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads the stream from its current position to its end and does not close it, so the
        /// caller keeps ownership of data.
        /// </summary>
        public string WriteFile(string folderPath, string fileName, Stream data)
        {
            var fullPath = Path.Combine(folderPath, fileName);
            try
            {
                if (FileExists(folderPath, fileName))
                    File.Delete(fullPath);

                // FileMode.CreateNew throws if the file exists, which is why the delete above must
                // come first.
                using (var fileStream = new FileStream(fullPath, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    int blockSize = 1024 * 4;
                    byte[] block = new byte[blockSize];
                    int writedIndex = 0;
                    int readSize = -1;
                    // Copies in 4 KB blocks until Read returns 0. A short read that is still
                    // positive only writes that many bytes and keeps looping.
                    do
                    {
                        readSize = data.Read(block, 0, blockSize);
                        if (readSize > 0)
                        {
                            fileStream.Write(block, 0, readSize);
                            writedIndex += readSize;
                        }
                    } while (readSize > 0);
                }

                return fullPath;
            }
            catch (Exception e)
            {
                Log.Error("Error while writing file " + fileName + " at " + folderPath, e);
                // Removes the partly written file so that a failure leaves no truncated output
                // behind.
                if (FileExists(folderPath, fileName))
                    File.Delete(fullPath);
                return String.Empty;
            }
        }

        /// <summary>
        /// Each WriteFileAsync overload returns the same path-or-empty result as its synchronous
        /// counterpart.
        /// </summary>
        public async Task<string> WriteFileAsync(string folderPath, string fileName, byte[] data)
        {
            return await Task.Run(() =>
            {
                return WriteFile(folderPath, fileName, data);
            });
        }

        public async Task<string> WriteFileAsync(string folderPath, string fileName, string data)
        {
            return await Task.Run(() =>
            {
                return WriteFile(folderPath, fileName, data);
            });
        }

        /// <summary>
        /// Unlike the other Async wrappers, this copies with ReadAsync and WriteAsync directly.
        /// Only the existence check and the delete remain synchronous.
        /// </summary>
        public async Task<string> WriteFileAsync(string folderPath, string fileName, Stream data)
        {
            string filePath = Path.Combine(folderPath, fileName);
            try
            {

                if (FileExists(folderPath, fileName))
                    File.Delete(filePath);

                // CreateNew again relies on the preceding delete.
                using (var fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    int blockSize = 1024 * 4;
                    byte[] block = new byte[blockSize];
                    int readIndex = 0;
                    int readSize = -1;
                    do
                    {
                        readSize = await data.ReadAsync(block, 0, blockSize);
                        if (readSize > 0)
                        {
                            await fileStream.WriteAsync(block, 0, readSize);
                            readIndex += readSize;
                        }
                    } while (readSize > 0);

                    return filePath;
                }
            }
            catch (Exception e)
            {
                Log.Error("Error while writing file " + fileName + " at " + folderPath, e);
                // Same cleanup as the synchronous stream overload: a partial file is removed
                // before the empty result is returned.
                if (FileExists(folderPath, fileName))
                    File.Delete(filePath);
                return String.Empty;
            }
        }

        /// <summary>
        /// Task.Delay(0) completes at once, so the whole archive is built synchronously on the
        /// calling thread. Each entry is named by the file name alone, so the folder structure is
        /// flattened. Returns whether the output file exists afterwards. Any failure, such as a
        /// missing input file, is logged and gives false.
        /// </summary>
        public async Task<bool> ZipFiles(string[] filesToZipFullPath, string outFolderPath, string outFileName)
        {
            string outPath = Path.Combine(outFolderPath, outFileName);
            try
            {
                await Task.Delay(0);
                if (FileExists(outFolderPath, outFileName))
                {
                    FileDelete(outFolderPath, outFileName);
                }

                // ZipArchiveMode.Create needs a fresh target, hence the delete of an older archive
                // above.
                using (ZipArchive archive = ZipFile.Open(outPath, ZipArchiveMode.Create))
                {
                    foreach (var fileNamePath in filesToZipFullPath)
                    {
                        archive.CreateEntryFromFile(fileNamePath, Path.GetFileName(fileNamePath), CompressionLevel.Optimal);
                    }
                }

                return FileExists(outFolderPath, outFileName);
            }
            catch (Exception e)
            {
                Log.Error("Error while trying to create zip file " + outPath, e);
                return false;
            }
        }

        /// <summary>
        /// Appends text when the file exists and creates it otherwise. Returns the full path, or an
        /// empty string after logging.
        /// </summary>
        public string AppendFile(string folderPath, string fileName, string data)
        {
            try
            {
                var fullPath = Path.Combine(folderPath, fileName);

                if (File.Exists(fullPath))
                {
                    File.AppendAllText(fullPath, data);
                }
                else
                {
                    File.WriteAllText(fullPath, data);
                }

                return fullPath;
            }
            catch (Exception e)
            {
                Log.Error("Error while appending file " + fileName + " at " + folderPath, e);
                return String.Empty;
            }
        }

        public async Task<string> AppendFileAsync(string folderPath, string fileName, string data)
        {
            return await Task.Run(() =>
            {
                return AppendFile(folderPath, fileName, data);
            });
        }

        /// <summary>
        /// Writes one byte at a time to a stream positioned at the end of any existing file. The
        /// finally block closes the stream on both the success and the failure path.
        /// </summary>
        public string AppendFile(string folderPath, string fileName, byte[] data)
        {
            FileStream stream = null;

            try
            {
                var fullpath = Path.Combine(folderPath, fileName);

                if (!File.Exists(fullpath))
                {
                    stream = File.Create(fullpath);
                }
                else
                {
                    stream = File.OpenWrite(fullpath);

                    // OpenWrite starts at offset 0, so without this seek the new bytes would
                    // overwrite the start of the file instead of appending.
                    stream.Seek(stream.Length, SeekOrigin.Begin);
                }

                foreach (var b in data)
                {
                    stream.WriteByte(b);
                }

                return fullpath;
            }
            catch (Exception e)
            {
                Log.Error("Error while async apending file " + fileName + " at " + folderPath, e);
                return String.Empty;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Makes sure the file exists, then opens it, seeks to its end and writes all the bytes in
        /// one WriteAsync call.
        /// </summary>
        public async Task<string> AppendFileAsync(string folderPath, string fileName, byte[] data)
        {
            FileStream stream = null;

            try
            {
                string filePath = Path.Combine(folderPath, fileName);
                if (!File.Exists(filePath))
                {
                    // The handle from File.Create is disposed at once so that OpenWrite below can
                    // open the same file without a sharing conflict.
                    File.Create(filePath).Dispose();
                }

                stream = File.OpenWrite(filePath);
                stream.Seek(stream.Length, SeekOrigin.Begin);
                await stream.WriteAsync(data, 0, data.Length);

                return filePath;
            }
            catch (Exception e)
            {
                Log.Error("Error while async apending file " + fileName + " at " + folderPath, e);
                return String.Empty;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

        }

        /// <summary>
        /// Same append-or-create logic as AppendFile for strings, run on the thread pool. Failures
        /// return an empty string without calling Log.Error.
        /// </summary>
        public async Task<string> AppendLogAsync(string folderPath, string fileName, string data)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var fullPath = Path.Combine(folderPath, fileName);

                    if (File.Exists(fullPath))
                    {
                        File.AppendAllText(fullPath, data);
                    }
                    else
                    {
                        File.WriteAllText(fullPath, data);
                    }

                    return fullPath;
                }
                catch (Exception)
                {
                    return String.Empty;
                }
            });
        }
    }
}
