using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A read-only view of a BindableList: it shows the list's current items and passes on its
    /// change notifications, but cannot change it.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class ReadOnlyBindableList<T> : IBindableCollection, IList<T>, IList
    {
        private readonly BindableList<T> m_List;

        /// <summary>
        /// Creates a view of the list.
        /// </summary>
        /// <param name="list">The list to show.</param>
        public ReadOnlyBindableList(BindableList<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            m_List = list;
        }

        /// <summary>
        /// Raised when the items of the underlying list change.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { m_List.CollectionChanged += value; }
            remove { m_List.CollectionChanged -= value; }
        }

        /// <summary>
        /// Raised when a property (Count, Item[]) of the underlying list changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_List.PropertyChanged += value; }
            remove { m_List.PropertyChanged -= value; }
        }

        /// <summary>
        /// Raised when the underlying list closes a batch of changes.
        /// </summary>
        public event EventHandler UpdateEnded
        {
            add { m_List.UpdateEnded += value; }
            remove { m_List.UpdateEnded -= value; }
        }

        /// <summary>
        /// The number of items.
        /// </summary>
        public int Count
        {
            get { return m_List.Count; }
        }

        /// <summary>
        /// True if the list has no items.
        /// </summary>
        public bool IsEmpty
        {
            get { return m_List.IsEmpty; }
        }

        /// <summary>
        /// The number of changes made to the list so far.
        /// </summary>
        public int UpdateCount
        {
            get { return m_List.UpdateCount; }
        }

        /// <summary>
        /// The item at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        public T this[int index]
        {
            get { return m_List[index]; }
        }

        /// <summary>
        /// True if the item is in the list.
        /// </summary>
        /// <param name="item">The item.</param>
        public bool Contains(T item)
        {
            return m_List.Contains(item);
        }

        /// <summary>
        /// The index of the first occurrence of the item, or -1.
        /// </summary>
        /// <param name="item">The item.</param>
        public int IndexOf(T item)
        {
            return m_List.IndexOf(item);
        }

        /// <summary>
        /// The first item that matches, or the default of T.
        /// </summary>
        /// <param name="match">The condition.</param>
        public T Find(Predicate<T> match)
        {
            return m_List.Find(match);
        }

        /// <summary>
        /// Sorts the underlying list (its items stay the same, only their order changes).
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public void Sort(IComparer<T> comparer)
        {
            m_List.Sort(comparer);
        }

        /// <summary>
        /// A copy of the items.
        /// </summary>
        public T[] ToArray()
        {
            return m_List.ToArray();
        }

        /// <summary>
        /// Enumerates a copy of the items.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)m_List.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region Read-only list interfaces

        T IList<T>.this[int index]
        {
            get { return m_List[index]; }
            set { throw ReadOnlyError(); }
        }

        object IList.this[int index]
        {
            get { return m_List[index]; }
            set { throw ReadOnlyError(); }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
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
            get { return m_List.SyncRoot; }
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)m_List).CopyTo(array, index);
        }

        bool IList.Contains(object value)
        {
            return value is T && m_List.Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? m_List.IndexOf((T)value) : -1;
        }

        void ICollection<T>.Add(T item)
        {
            throw ReadOnlyError();
        }

        void ICollection<T>.Clear()
        {
            throw ReadOnlyError();
        }

        bool ICollection<T>.Remove(T item)
        {
            throw ReadOnlyError();
        }

        void IList<T>.Insert(int index, T item)
        {
            throw ReadOnlyError();
        }

        void IList<T>.RemoveAt(int index)
        {
            throw ReadOnlyError();
        }

        int IList.Add(object value)
        {
            throw ReadOnlyError();
        }

        void IList.Clear()
        {
            throw ReadOnlyError();
        }

        void IList.Insert(int index, object value)
        {
            throw ReadOnlyError();
        }

        void IList.Remove(object value)
        {
            throw ReadOnlyError();
        }

        void IList.RemoveAt(int index)
        {
            throw ReadOnlyError();
        }

        private static NotSupportedException ReadOnlyError()
        {
            return new NotSupportedException("The list is read-only.");
        }

        #endregion
    }
}
