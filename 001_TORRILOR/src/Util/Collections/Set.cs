using System.Collections.Generic;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// An unordered set of distinct values.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public class Set<T>
    {
        private readonly HashSet<T> m_Items = new HashSet<T>();

        /// <summary>
        /// Adds the value; a value already in the set is left as it is.
        /// </summary>
        /// <param name="item">The value to include.</param>
        public void Include(T item)
        {
            lock (m_Items)
            {
                m_Items.Add(item);
            }
        }

        /// <summary>
        /// True if the value is in the set.
        /// </summary>
        /// <param name="item">The value to look for.</param>
        public bool Contains(T item)
        {
            lock (m_Items)
            {
                return m_Items.Contains(item);
            }
        }

        /// <summary>
        /// Removes every value.
        /// </summary>
        public void Clear()
        {
            lock (m_Items)
            {
                m_Items.Clear();
            }
        }
    }
}
