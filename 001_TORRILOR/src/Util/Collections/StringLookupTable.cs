using System;
using System.Collections.Generic;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A table of strings numbered in the order they were added, looked up both ways: the lobby's
    /// lookup table update fills it, and result fields name their keys by these numbers.
    /// </summary>
    public class StringLookupTable
    {
        private readonly List<string> m_Values = new List<string>();
        private readonly Dictionary<string, int> m_Index = new Dictionary<string, int>(StringComparer.Ordinal);

        /// <summary>
        /// The number of strings.
        /// </summary>
        public int Count
        {
            get { return m_Values.Count; }
        }

        /// <summary>
        /// The strings, in number order.
        /// </summary>
        public IEnumerable<string> Keys
        {
            get { return m_Values; }
        }

        /// <summary>
        /// Removes every string.
        /// </summary>
        public void Clear()
        {
            m_Values.Clear();
            m_Index.Clear();
        }

        /// <summary>
        /// Adds a string under the next number; a string already present keeps its number.
        /// Returns true if the string was new.
        /// </summary>
        public bool Add(string value, out uint id)
        {
            int index;
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (m_Index.TryGetValue(value, out index))
            {
                id = (uint)index;
                return false;
            }
            index = m_Values.Count;
            m_Values.Add(value);
            m_Index.Add(value, index);
            id = (uint)index;
            return true;
        }

        /// <summary>
        /// The string numbered id.
        /// </summary>
        public string LookupAndReturn(int id)
        {
            return m_Values[id];
        }

        /// <summary>
        /// The number of a string at or after startIndex, or -1 when it is not there.
        /// </summary>
        public int LookupAndReturn(string value, int startIndex)
        {
            int index;
            if (value != null && m_Index.TryGetValue(value, out index) && index >= startIndex)
            {
                return index;
            }
            return -1;
        }
    }
}
