/*
 * Stores every value as text in a sqlite-net key_value table: numbers through ToString, dates as
 * UTC in the "u" format, and objects as JSON. Reads fetch the text through GetValue and parse it
 * back. Writes delete the key with ClearValue before inserting, so a nullable number or date
 * without a value leaves the key absent.
 */
using GarmeRia.Database.Relational;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.NewtonSoft;
using System;

namespace GarmeRia.Database.RelationalSqLite
{
    public class KeyValueStorageSql : IKeyValueStorage
    {
        private readonly IRelationalDatabaseTable<KeyValueSql> _keyValueTable;

        public KeyValueStorageSql(IRelationalDatabaseTable<KeyValueSql> keyValueTable)
        {
            _keyValueTable = keyValueTable ?? throw new ArgumentNullException("keyValueTable");
        }

        /// <inheritdoc/>
        public void ClearKey(string key)
        {
            _keyValueTable.ClearValue(key);
        }

        /// <inheritdoc/>
        public DateTime? GetDateTime(string key)
        {
            var value = GetString(key);
            // A blank value gives null. A stored "u" string ends in Z, so DateTime.Parse returns
            // it as local time, and text that cannot be parsed throws FormatException.
            return string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value);
        }

        /// <inheritdoc/>
        public DateTime? GetDateTime(string key, DateTime? defaultValue)
        {
            var value = GetString(key);
            if (string.IsNullOrEmpty(value))
            {
                // Both the default and the stored value are converted to UTC here, unlike the
                // single-argument overload.
                return defaultValue.HasValue ? defaultValue.Value.ToUniversalTime() : (DateTime?)null;
            }
            return DateTime.Parse(value).ToUniversalTime();
        }

        /// <inheritdoc/>
        public int? GetInt(string key)
        {
            var value = _keyValueTable.GetInt(key, int.MinValue);
            // A missing or unparseable value comes back as the int.MinValue default and maps to
            // null, so a stored int.MinValue also reads back as null.
            return value == int.MinValue ? (int?)null : value;
        }

        /// <inheritdoc/>
        public int? GetInt(string key, int? defaultValue)
        {
            // Falls back to defaultValue when the key is missing, cannot be parsed, or holds
            // int.MinValue.
            var value = GetInt(key);
            if (value.HasValue)
            {
                return value.Value;
            }
            return defaultValue;
        }

        /// <inheritdoc/>
        public long? GetLong(string key)
        {
            var value = _keyValueTable.GetLong(key, long.MinValue);
            // Follows the same rule as GetInt, with long.MinValue as the marker.
            return value == long.MinValue ? (long?)null : value;
        }

        /// <inheritdoc/>
        public long? GetLong(string key, long? defaultValue)
        {
            var value = GetLong(key);
            if (value.HasValue)
            {
                return value.Value;
            }
            return defaultValue;
        }

        /// <inheritdoc/>
        public TObj GetObject<TObj>(string key, TObj defaultValue) where TObj : new()
        {
            var value = GetString(key);
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            // Empty or missing text returns defaultValue without deserializing.
            return JsonSerializer.Deserialize<TObj>(value);
        }

        /// <inheritdoc/>
        public string GetString(string key)
        {
            return _keyValueTable.GetValue(key, null);
        }

        /// <inheritdoc/>
        public string GetString(string key, string defaultValue)
        {
            return _keyValueTable.GetValue(key, defaultValue);
        }

        /// <inheritdoc/>
        public void PutDateTime(string key, DateTime? value)
        {
            _keyValueTable.ClearValue(key);
            if (value.HasValue && value.HasValue)
            {
                // Writes sortable UTC text ending in Z, which the GetDateTime overloads parse
                // back.
                _keyValueTable.SetValue(key, value.Value.ToUniversalTime().ToString("u"));
            }
        }

        /// <inheritdoc/>
        public void PutInt(string key, int? value)
        {
            _keyValueTable.ClearValue(key);
            if (value.HasValue && value.HasValue)
            {
                _keyValueTable.SetInt(key, value.Value);
            }
        }

        /// <inheritdoc/>
        public void PutLong(string key, long? value)
        {
            _keyValueTable.ClearValue(key);
            if (value.HasValue && value.HasValue)
            {
                _keyValueTable.SetLong(key, value.Value);
            }
        }

        /// <inheritdoc/>
        public void PutString(string key, string value)
        {
            _keyValueTable.ClearValue(key);
            if (!string.IsNullOrEmpty(key))
            {
                _keyValueTable.SetValue(key, value);
            }
        }

        /// <inheritdoc/>
        public void PutObject<TObj>(string key, TObj obj) where TObj : new()
        {
            // The JSON text is stored through PutString under the same key that GetObject reads.
            var json = JsonSerializer.SerializeToString(obj);
            PutString(key, json);
        }
    }
}
