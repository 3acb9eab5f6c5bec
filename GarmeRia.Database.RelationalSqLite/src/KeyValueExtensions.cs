using GarmeRia.Core;
using GarmeRia.Database.Relational;
using System;
using System.Linq;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// Extensions for handling Key Values for Relational Tables
    /// </summary>
    public static class KeyValueExtensions
    {
        /// <summary>
        /// Get a Key Value based on the Key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <returns>Null if not found</returns>
        public static KeyValueSql GetKeyValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key) => table
                        .Query($"select * from {KeyValueSqlConstants.TABLE_NAME} where {KeyValueSqlConstants.COLUMN_KEY} = ?", key)
                        .FirstOrDefault();

        /// <summary>
        /// Inserts a new Key if needed or Replaces an existing Key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="workKey">The Key Value to insert or replace</param>
        public static void SetKeyValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            KeyValueSql workKey) => table.Insert(workKey, true);

        /// <summary>
        /// Delete an existing Key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        public static void ClearValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key) => table.Execute($"delete from {KeyValueSqlConstants.TABLE_NAME} where {KeyValueSqlConstants.COLUMN_KEY} = ?", key);

        /// <summary>
        /// Checks if a Key exists
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <returns></returns>
        public static bool HasValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key) => GetKeyValue(table, key) != null;

        /// <summary>
        /// Gets a string value for a key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="defaultValue">The Default value to return</param>
        /// <returns>The string value or the default value</returns>
        public static string GetValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            string defaultValue) => GetKeyValue(table, key)?.Value ?? defaultValue;

        /// <summary>
        /// Gets an int value for a key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="defaultValue">The Default value to return</param>
        /// <returns>The int value or the default value</returns>
        public static int GetInt(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            int defaultValue)
        {
            // Reading with a null default tells a missing key apart from a stored value.
            var value = GetValue(table, key, null);
            if (value != null)
            {
                try
                {
                    // A stored value that is not a whole number in Int32 range, such as "12.5" or
                    // "3000000000", is logged, and the default is returned.
                    if (int.TryParse(value, out int number))
                    {
                        return number;
                    }
                    else
                    {
                        Log.Error("Count not parse " + value + " as an Int32");
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Exception while getting the value", ex);
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Get a long value for a key
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="defaultValue">The Default value to return</param>
        /// <returns>The long value or the default value</returns>
        public static long GetLong(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            long defaultValue)
        {
            // A missing key or a value that cannot be parsed both give the default, so the caller
            // cannot tell them apart.
            var value = GetValue(table, key, null);
            if (value != null)
            {
                try
                {
                    // A value outside the Int64 range fails to parse and returns the default.
                    if (long.TryParse(value, out long number))
                    {
                        return number;
                    }
                    else
                    {
                        Log.Error("Count not parse " + value + " as an long");
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Exception while getting the value", ex);
                }
            }
            return defaultValue;
        }

        /*******
         * Set Values
         */

        /// <summary>
        /// Sets the value for a key, Insert a new one if needed
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="value">The string value</param>
        public static void SetValue(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            string value)
        {
            // The row is replaced whole, so any earlier value for the key is lost.
            var workKey = new KeyValueSql()
            {
                Key = key,
                Value = value
            };
            // Uses insert-or-replace, which overwrites the existing row instead of failing on the
            // duplicate key.
            table.SetKeyValue(workKey);
        }

        /// <summary>
        /// Sets the value for a key, Insert a new one if needed
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="value">The int value</param>
        public static void SetInt(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            int value) => SetValue(table, key, value.ToString());

        /// <summary>
        /// Sets the value for a key, Insert a new one if needed
        /// </summary>
        /// <param name="table">The Relational Table handling the Key Values</param>
        /// <param name="key">The Key</param>
        /// <param name="value">The long value</param>
        public static void SetLong(
            this IRelationalDatabaseTable<KeyValueSql> table,
            string key,
            long value) => SetValue(table, key, value.ToString());
    }
}
