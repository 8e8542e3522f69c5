using System;
using System.Collections.Generic;

namespace TORRILOR.Util
{
    /// <summary>
    /// A process-wide cache of values by key, each kept for a given time. An expired value is
    /// dropped when it is next asked for.
    /// </summary>
    public static class MemoryCache
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, KeyValuePair<object, DateTime>> s_Entries =
            new Dictionary<string, KeyValuePair<object, DateTime>>(StringComparer.Ordinal);

        /// <summary>
        /// Stores a value under a key for a time, replacing what the key held.
        /// </summary>
        /// <typeparam name="T">The value's type.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="duration">How long the value stays valid.</param>
        public static void Add<T>(string key, T value, TimeSpan duration)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            lock (s_Lock)
            {
                s_Entries[key] = new KeyValuePair<object, DateTime>(value, DateTime.UtcNow + duration);
            }
        }

        /// <summary>
        /// Gets the value stored under a key while it is valid and of the type asked for.
        /// </summary>
        /// <typeparam name="T">The value's type.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value, or the type's default when there is none.</param>
        /// <returns>True when a valid value of type T was found.</returns>
        public static bool TryGet<T>(string key, out T value)
        {
            value = default(T);
            if (key == null)
            {
                return false;
            }
            lock (s_Lock)
            {
                KeyValuePair<object, DateTime> entry;
                if (!s_Entries.TryGetValue(key, out entry))
                {
                    return false;
                }
                if (entry.Value <= DateTime.UtcNow)
                {
                    s_Entries.Remove(key);
                    return false;
                }
                if (!(entry.Key is T))
                {
                    return false;
                }
                value = (T)entry.Key;
                return true;
            }
        }
    }
}
