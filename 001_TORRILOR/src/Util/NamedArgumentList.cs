using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Named arguments (command line, URL parameters, options for opening a view). Names are
    /// matched without regard to case, and enumeration gives the arguments in the order they
    /// were added. <see cref="Empty"/> is shared and read-only.
    /// </summary>
    public class NamedArgumentList : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// A shared list without arguments; adding to it throws NotSupportedException.
        /// </summary>
        public static readonly NamedArgumentList Empty = new NamedArgumentList(true);

        private readonly List<KeyValuePair<string, object>> m_Items = new List<KeyValuePair<string, object>>();
        private readonly bool m_bReadOnly;

        private NamedArgumentList(bool readOnly)
        {
            m_bReadOnly = readOnly;
        }

        /// <summary>
        /// Creates a list holding the dictionary's entries, keys turned into strings.
        /// </summary>
        public NamedArgumentList(IDictionary values)
        {
            if (values != null)
            {
                foreach (DictionaryEntry entry in values)
                {
                    Set(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), entry.Value);
                }
            }
        }

        /// <summary>
        /// Creates a list holding the given arguments (none at all gives an empty list).
        /// </summary>
        public NamedArgumentList(params KeyValuePair<string, object>[] values)
        {
            if (values != null)
            {
                foreach (KeyValuePair<string, object> pair in values)
                {
                    Set(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// The value of the argument, or null when there is none.
        /// </summary>
        public object this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index < 0 ? null : m_Items[index].Value;
            }
        }

        /// <summary>
        /// True when an argument of that name is present.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return IndexOf(key) >= 0;
        }

        /// <summary>
        /// The value of the argument, or defaultValue when there is none.
        /// </summary>
        public object Get(string key, object defaultValue)
        {
            int index = IndexOf(key);
            return index < 0 ? defaultValue : m_Items[index].Value;
        }

        /// <summary>
        /// The value of the argument as T, or defaultValue when there is none, it is null, or it
        /// cannot be converted. Text is converted with the invariant culture (so "00:00:02" gives
        /// a TimeSpan, "Summary" an enum value).
        /// </summary>
        public T Get<T>(string key, T defaultValue)
        {
            int index = IndexOf(key);
            object value = index < 0 ? null : m_Items[index].Value;
            if (value == null)
            {
                return defaultValue;
            }
            if (value is T)
            {
                return (T)value;
            }

            try
            {
                string text = value as string;
                if (text != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                    if (converter.CanConvertFrom(typeof(string)))
                    {
                        return (T)converter.ConvertFromInvariantString(text.Trim());
                    }
                }
                else if (value is IConvertible)
                {
                    Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                    if (target.IsEnum)
                    {
                        return (T)Enum.ToObject(target, value);
                    }
                    return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // Not convertible: the default is the answer.
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets the argument, replacing a value of the same name.
        /// </summary>
        public void Set(string key, object value)
        {
            if (m_bReadOnly)
            {
                throw new NotSupportedException("NamedArgumentList.Empty cannot be changed");
            }
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            int index = IndexOf(key);
            if (index < 0)
            {
                m_Items.Add(new KeyValuePair<string, object>(key, value));
            }
            else
            {
                m_Items[index] = new KeyValuePair<string, object>(m_Items[index].Key, value);
            }
        }

        /// <summary>
        /// Adds the argument; same as <see cref="Set"/>, so a repeated name keeps the last value.
        /// Also makes collection initializers work.
        /// </summary>
        public void Add(string key, object value)
        {
            Set(key, value);
        }

        /// <summary>
        /// The arguments in the order they were added.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int IndexOf(string key)
        {
            if (key != null)
            {
                for (int i = 0; i < m_Items.Count; i++)
                {
                    if (string.Equals(m_Items[i].Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
