namespace GarmeRia.Package.TranslatorFamilyLocalizations.Storage
{
    using System;
    using System.IO;
    using GarmeRia.FileSystem.Common;

    /// <summary>
    /// The folder paths that our TranslationDatabase is dependent on
    /// </summary>
    public class FolderPaths
    {
        /// <summary>
        /// Process-wide cache; the first IFileSystemMobile passed to Get decides every later path,
        /// and later arguments are ignored.
        /// </summary>
        private static FolderPaths _instance;

        private const string MAIN_CACHE_DIR = "TranslatorFamilyLocalizations";

        private string _rootDir;

        private string _mainDir;

        private IFileSystemMobile _fileSystem;

        /// <summary>
        /// Private constructor that sets the minimal needed dependency
        /// </summary>
        /// <param name="fileSystem">GarmeRia.FileSystem.Common</param>
        private FolderPaths(IFileSystemMobile fileSystem)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// Get a instance of FolderPaths. This is a Singleton object
        /// </summary>
        /// <param name="fileSystem">GarmeRia.FileSystem.Common</param>
        /// <returns>New or existing instance</returns>
        public static FolderPaths Get(IFileSystemMobile fileSystem)
        {
            // Unsynchronised check, so two threads arriving together can each build an instance;
            // the last assignment wins.
            if (_instance == null)
            {
                _instance = new FolderPaths(fileSystem);
            }

            return _instance;
        }

        /// <summary>
        /// Gets the RootDir of this application as defined by the fileSystem
        /// </summary>
        public string RootDir
        {
            get
            {
                // Resolved once and cached, so a change in the file system's app directory after
                // first read is not seen.
                if (_rootDir == null)
                {
                    _rootDir = _fileSystem.GetAppDirectory();
                }

                return _rootDir;
            }
        }

        /// <summary>
        /// Gets the MainDir of this application as defined by the fileSystem
        /// </summary>
        public string MainDir
        {
            get
            {
                if (_mainDir == null)
                {
                    // MainDir is RootDir plus "TranslatorFamilyLocalizations", for example "/app"
                    // gives "/app/TranslatorFamilyLocalizations".
                    _mainDir = Path.Combine(RootDir, MAIN_CACHE_DIR);
                }

                return _mainDir;
            }
        }
    }
}
