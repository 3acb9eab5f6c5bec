using System.Collections.Generic;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public static class DictionaryExtensions
    {
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// Adds the value only when the key is not there yet; returns whether it was added.
        /// </summary>
        public static bool AddIfNotExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }
            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        /// The key itself when free, else the key followed by the first free number from 1, e.g.
        /// "Quota", "Quota1", "Quota2".
        /// </summary>
        public static string GetNextAvailableKey<TValue>(this IDictionary<string, TValue> dictionary, string key)
        {
            var nextKey = key;
            for (var i = 1; dictionary.ContainsKey(nextKey); i++)
            {
                nextKey = key + i;
            }
            return nextKey;
        }

        /// <summary>
        /// A shallow copy; a null dictionary gives null.
        /// </summary>
        public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
        {
            return dictionary == null ? null : new Dictionary<TKey, TValue>(dictionary);
        }
    }
}
