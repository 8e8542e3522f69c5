using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A thread-safe list that tells bound views about its changes (see BindableCollection).
    /// Enumeration works on a copy, so the list may change while it is being enumerated.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class BindableList<T> : BindableCollection, IList<T>, IList, ISortable<T>
    {
        #region Fields

        private readonly List<T> m_Items = new List<T>();
        private readonly bool m_bTrackItems;
        private ReadOnlyBindableList<T> m_ReadOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty list with asynchronous notification.
        /// </summary>
        /// <param name="autoinit">True to watch the items that notify property changes while
        /// they are in the list (a change of one raises the list's "Item[]" property change);
        /// the list lets go of an item as soon as it leaves, so removed items keep no listener
        /// of the list.</param>
        public BindableList(bool autoinit)
        {
            m_bTrackItems = autoinit;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The number of items.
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
        /// True if the list has no items.
        /// </summary>
        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        /// <summary>
        /// Gets or replaces the item at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        public T this[int index]
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_Items[index];
                }
            }
            set
            {
                T old;
                lock (SyncRoot)
                {
                    old = m_Items[index];
                    m_Items[index] = value;
                }
                Release(old);
                Track(value);
                RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        /// <summary>
        /// A read-only view of this list that follows its changes.
        /// </summary>
        public ReadOnlyBindableList<T> ReadOnly
        {
            get
            {
                if (m_ReadOnly == null)
                {
                    m_ReadOnly = new ReadOnlyBindableList<T>(this);
                }
                return m_ReadOnly;
            }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool ICollection.IsSynchronized
        {
            get { return true; }
        }

        object ICollection.SyncRoot
        {
            get { return SyncRoot; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        #endregion

        #region Changing

        /// <summary>
        /// Adds the item at the end.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item)
        {
            AddItem(item);
        }

        /// <summary>
        /// Adds the items at the end, in order.
        /// </summary>
        /// <param name="items">The items.</param>
        public void Add(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                AddItem(item);
            }
        }

        private void AddItem(T item)
        {
            int index;
            lock (SyncRoot)
            {
                index = m_Items.Count;
                m_Items.Add(item);
            }
            Track(item);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        /// <summary>
        /// Inserts the item at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, T item)
        {
            lock (SyncRoot)
            {
                m_Items.Insert(index, item);
            }
            Track(item);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        /// <summary>
        /// Removes the first occurrence of the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>False if the item was not in the list.</returns>
        public bool Remove(T item)
        {
            int index;
            lock (SyncRoot)
            {
                index = m_Items.IndexOf(item);
                if (index < 0)
                {
                    return false;
                }
                m_Items.RemoveAt(index);
            }
            Release(item);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            return true;
        }

        /// <summary>
        /// Removes the item at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            T item;
            lock (SyncRoot)
            {
                item = m_Items[index];
                m_Items.RemoveAt(index);
            }
            Release(item);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        /// <summary>
        /// Removes every item.
        /// </summary>
        public void Clear()
        {
            T[] items;
            lock (SyncRoot)
            {
                items = m_Items.ToArray();
                m_Items.Clear();
            }
            foreach (T item in items)
            {
                Release(item);
            }
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Reading

        /// <summary>
        /// True if the item is in the list.
        /// </summary>
        /// <param name="item">The item.</param>
        public bool Contains(T item)
        {
            lock (SyncRoot)
            {
                return m_Items.Contains(item);
            }
        }

        /// <summary>
        /// The index of the first occurrence of the item, or -1.
        /// </summary>
        /// <param name="item">The item.</param>
        public int IndexOf(T item)
        {
            lock (SyncRoot)
            {
                return m_Items.IndexOf(item);
            }
        }

        /// <summary>
        /// The first item that matches, or the default of T.
        /// </summary>
        /// <param name="match">The condition.</param>
        public T Find(Predicate<T> match)
        {
            lock (SyncRoot)
            {
                return m_Items.Find(match);
            }
        }

        /// <summary>
        /// Every item that matches, in list order.
        /// </summary>
        /// <param name="match">The condition.</param>
        public List<T> FindAll(Predicate<T> match)
        {
            lock (SyncRoot)
            {
                return m_Items.FindAll(match);
            }
        }

        /// <summary>
        /// A copy of the items.
        /// </summary>
        public T[] ToArray()
        {
            lock (SyncRoot)
            {
                return m_Items.ToArray();
            }
        }

        /// <summary>
        /// Copies the items into the array from the index on.
        /// </summary>
        /// <param name="array">The target.</param>
        /// <param name="arrayIndex">The first index written.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (SyncRoot)
            {
                m_Items.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Enumerates a copy of the items.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return ToArray().GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return ((IEnumerable<T>)ToArray()).GetEnumerator();
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Sorts the items and raises one Reset. A comparer that is IStableSortAware keeps the
        /// order of items it finds equal.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public virtual void Sort(IComparer comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            SortItems((x, y) => comparer.Compare(x, y), comparer is IStableSortAware);
        }

        /// <summary>
        /// Sorts the items and raises one Reset. A comparer that is IStableSortAware keeps the
        /// order of items it finds equal.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public virtual void Sort(IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            SortItems(comparer.Compare, comparer is IStableSortAware);
        }

        /// <summary>
        /// Sorts the items and raises one Reset.
        /// </summary>
        /// <param name="comparison">The comparison.</param>
        public virtual void Sort(Comparison<T> comparison)
        {
            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }
            SortItems(comparison, comparison.Target is IStableSortAware);
        }

        private void SortItems(Comparison<T> comparison, bool stable)
        {
            lock (SyncRoot)
            {
                if (stable)
                {
                    // Ties are broken by the current position, which makes the sort stable.
                    var indexed = new KeyValuePair<int, T>[m_Items.Count];
                    for (int i = 0; i < indexed.Length; i++)
                    {
                        indexed[i] = new KeyValuePair<int, T>(i, m_Items[i]);
                    }
                    Array.Sort(indexed, (a, b) =>
                    {
                        int result = comparison(a.Value, b.Value);
                        return result != 0 ? result : a.Key.CompareTo(b.Key);
                    });
                    for (int i = 0; i < indexed.Length; i++)
                    {
                        m_Items[i] = indexed[i].Value;
                    }
                }
                else
                {
                    m_Items.Sort(comparison);
                }
            }
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Item tracking

        private void Track(T item)
        {
            var notifier = item as INotifyPropertyChanged;
            if (m_bTrackItems && notifier != null)
            {
                notifier.PropertyChanged += OnItemPropertyChanged;
            }
        }

        private void Release(T item)
        {
            var notifier = item as INotifyPropertyChanged;
            if (m_bTrackItems && notifier != null)
            {
                notifier.PropertyChanged -= OnItemPropertyChanged;
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Item[]");
        }

        #endregion

        #region IList

        int IList.Add(object value)
        {
            int index;
            lock (SyncRoot)
            {
                index = m_Items.Count;
                m_Items.Add((T)value);
            }
            Track((T)value);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value, index));
            return index;
        }

        bool IList.Contains(object value)
        {
            return value is T && Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? IndexOf((T)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            if (value is T)
            {
                Remove((T)value);
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            lock (SyncRoot)
            {
                ((ICollection)m_Items).CopyTo(array, index);
            }
        }

        #endregion
    }
}
