using System;

namespace GarmeRia.KeyValueStorage.Common
{
    public interface IKeyValueStorage
    {
        /// <summary>
        /// Removes the value stored under the key.
        /// </summary>
        void ClearKey(string key);

        /// <summary>
        /// The stored date, or null when none is stored.
        /// </summary>
        DateTime? GetDateTime(string key);

        /// <summary>
        /// The stored string, or null when none is stored.
        /// </summary>
        string GetString(string key);

        /// <summary>
        /// Replaces the stored date; null leaves the key without a value.
        /// </summary>
        void PutDateTime(string key, DateTime? value);

        /// <summary>
        /// Replaces the stored string.
        /// </summary>
        void PutString(string key, string value);
    }
}
