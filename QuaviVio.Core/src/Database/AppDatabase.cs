using System;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.FileSystem.Common;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.KeyValueStorage.Common;

namespace QuaviVio.Core
{
    /// <summary>
    /// The app's key-value store (table key_value in QuaviVio.db in the app folder) and the
    /// install id of this device. The database is opened on first use, after the container is built.
    /// </summary>
    public class AppDatabase : IKeyValueStorage
    {
        private const string DB_NAME = "QuaviVio.db";
        private const string INSTALL_ID_KEY = "InstallId";

        private readonly InversionOfControlLazyLoad _ioc;
        private readonly object _lock = new object();
        private KeyValueStorageSql _keyValueStorage;

        public AppDatabase(IInversionOfControl ioc)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException(nameof(ioc));
            }
            _ioc = new InversionOfControlLazyLoad(ioc);
        }

        private KeyValueStorageSql KeyValueStorage
        {
            get
            {
                lock (_lock)
                {
                    if (_keyValueStorage == null)
                    {
                        var fileSystem = _ioc.Get<IFileSystemMobile>();
                        var db = _ioc.Get<IDatabaseRelationalFactory>().GetRelationalBuilder()
                            .Build(fileSystem.GetAppDirectory(), DB_NAME);
                        _keyValueStorage = new KeyValueStorageSql(db.GetTable<KeyValueSql>(true));
                    }
                    return _keyValueStorage;
                }
            }
        }

        /// <summary>
        /// Made on first read and kept, so it stays the same for this install.
        /// </summary>
        public string InstallId
        {
            get
            {
                lock (_lock)
                {
                    var installId = GetString(INSTALL_ID_KEY);
                    if (string.IsNullOrEmpty(installId))
                    {
                        installId = Guid.NewGuid().ToString();
                        PutString(INSTALL_ID_KEY, installId);
                    }
                    return installId;
                }
            }
        }

        /// <summary>
        /// Keeps the id an earlier install of the app used (device-uuid of the Cordova app).
        /// </summary>
        public void OverrideInstallId(string installId)
        {
            PutString(INSTALL_ID_KEY, installId);
        }

        public void ClearKey(string key) => KeyValueStorage.ClearKey(key);

        public DateTime? GetDateTime(string key) => KeyValueStorage.GetDateTime(key);

        public string GetString(string key) => KeyValueStorage.GetString(key);

        public void PutDateTime(string key, DateTime? value) => KeyValueStorage.PutDateTime(key, value);

        public void PutString(string key, string value) => KeyValueStorage.PutString(key, value);
    }
}
