using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A thread-safe dictionary that tells bound views about its changes (see BindableCollection).
    /// The changed items carried by CollectionChanged are KeyValuePair&lt;TKey, TValue&gt;, and
    /// enumeration works on a copy of the pairs.
    /// </summary>
    /// <typeparam name="TKey">The key type.</typeparam>
    /// <typeparam name="TValue">The value type.</typeparam>
    public class BindableDictionary<TKey, TValue> : BindableCollection, IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> m_Items = new Dictionary<TKey, TValue>();

        /// <summary>
        /// The number of pairs.
        /// </summary>
        public int Count
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_Items.Count;
                }
            }
        }

        /// <summary>
        /// A copy of the keys.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                lock (SyncRoot)
                {
                    return new List<TKey>(m_Items.Keys);
                }
            }
        }

        /// <summary>
        /// A copy of the values.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                lock (SyncRoot)
                {
                    return new List<TValue>(m_Items.Values);
                }
            }
        }

        /// <summary>
        /// The value of the key; KeyNotFoundException if it is missing.
        /// </summary>
        /// <param name="key">The key.</param>
        public TValue this[TKey key]
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_Items[key];
                }
            }
        }

        /// <summary>
        /// Adds the pair; ArgumentException if the key is already there.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(TKey key, TValue value)
        {
            lock (SyncRoot)
            {
                m_Items.Add(key, value);
            }
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }

        /// <summary>
        /// Removes the key and its value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>False if the key was not there.</returns>
        public bool Remove(TKey key)
        {
            TValue old;
            lock (SyncRoot)
            {
                if (!m_Items.TryGetValue(key, out old))
                {
                    return false;
                }
                m_Items.Remove(key);
            }
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, old)));
            return true;
        }

        /// <summary>
        /// True if the key is there.
        /// </summary>
        /// <param name="key">The key.</param>
        public bool ContainsKey(TKey key)
        {
            lock (SyncRoot)
            {
                return m_Items.ContainsKey(key);
            }
        }

        /// <summary>
        /// Enumerates a copy of the pairs.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<TKey, TValue>>)this).GetEnumerator();
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            lock (SyncRoot)
            {
                return new List<KeyValuePair<TKey, TValue>>(m_Items).GetEnumerator();
            }
        }
    }
}
