/*
 * Builds and caches the directory paths that the survey cache uses on the device. The first call
 * to Get creates one shared instance, and later calls return that instance and ignore their
 * argument. Each path is worked out the first time it is read and then kept. The root is the file
 * system's app directory, the survey folder sits under it, and the poll data, progress, poll media
 * and user media folders sit under the survey folder. Each poll's media goes in a subfolder named
 * by the poll id.
 */
using GarmeRia.FileSystem.Common;
using GarmeRia.Package.Survey;
using System;
using System.IO;

namespace GarmeRia.Package.Survey.Storage
{
    internal class FolderPaths
    {
        /// <summary>
        /// These folder names fix where cached survey data is stored, so changing one moves where
        /// existing files are looked for.
        /// </summary>
        private const string MAIN_DIR = "SurveyCacher";
        private const string POLL_DATA_DIR = "PollData";
        private const string POLL_PROGRESS_DIR = "PollProgress";
        private const string POLL_MEDIA_DIR = "MediaPoll";
        private const string MEDIA_USER_DIR = "MediaUser";

        private readonly IFileSystemMobile _fileSystem;
        private static FolderPaths _instance;

        private string _rootDir;
        private string _surveyDirPath;
        private string _surveySourceDirectoryPathInstance;
        private string _surveyInProgressDirectoryPath;
        private string _surveyMediaPath;
        private string _userMediaDirPath;

        private FolderPaths(IFileSystemMobile fileSystem)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// The first caller's file system is kept for the whole process, so passing a different one
        /// later has no effect, and a null on the first call throws from the constructor.
        /// </summary>
        public static FolderPaths Get(IFileSystemMobile fileSystem)
        {
            if (_instance == null)
            {
                _instance = new FolderPaths(fileSystem);
            }

            return _instance;
        }

        public string RootDir
        {
            get
            {
                if (_rootDir == null)
                {
                    // The app directory is asked for only once, but if it comes back null the
                    // lookup runs again on the next read.
                    _rootDir = _fileSystem.GetAppDirectory();
                }
                return _rootDir;
            }
        }

        public string SurveyDirPath
        {
            get
            {
                if (_surveyDirPath == null)
                {
                    _surveyDirPath = Path.Combine(RootDir, MAIN_DIR);
                }
                return _surveyDirPath;
            }
        }

        public string SurveySourceDirectoryPath
        {
            get
            {
                if (_surveySourceDirectoryPathInstance == null)
                {
                    _surveySourceDirectoryPathInstance = Path.Combine(SurveyDirPath, POLL_DATA_DIR);
                }
                return _surveySourceDirectoryPathInstance;
            }
        }

        public string SurveyInProgressDirPath
        {
            get
            {
                if (_surveyInProgressDirectoryPath == null)
                {
                    _surveyInProgressDirectoryPath = Path.Combine(SurveyDirPath, POLL_PROGRESS_DIR);
                }
                return _surveyInProgressDirectoryPath;
            }
        }

        public string SurveyMediaPath
        {
            get
            {
                if (_surveyMediaPath == null)
                {
                    _surveyMediaPath = Path.Combine(SurveyDirPath, POLL_MEDIA_DIR);
                }
                return _surveyMediaPath;
            }
        }

        public string UserMediaDirPath
        {
            get
            {
                if (_userMediaDirPath == null)
                {
                    _userMediaDirPath = Path.Combine(SurveyDirPath, MEDIA_USER_DIR);
                }
                return _userMediaDirPath;
            }
        }

        /// <summary>
        /// This path is not cached: for example, poll id 42 gives SurveyMediaPath combined with
        /// "42", so each poll's media has its own folder.
        /// </summary>
        public string GetMediaPathForSpecificPoll(long pollId)
        {
            var pollIdAsStr = pollId.ToString();
            return Path.Combine(SurveyMediaPath, pollIdAsStr);
        }
    }
}
