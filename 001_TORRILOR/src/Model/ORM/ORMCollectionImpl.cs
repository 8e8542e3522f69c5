/*
 * Holds the child objects of one ORM owner and creates, finds and removes them within a
 * transaction. Each create or delete first calls tx.Update on the owner unless the collection is
 * already updating. New children are made by the create helper or by Activator, initialised
 * through InitORM with the owner as parent, and then added if InitORM did not add them already.
 * The bulk Delete turns an ID list and a mode into tx.Delete calls. Clear deletes everything
 * through the transaction and then empties the list.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model.ORM
{
    /// <remarks>
    /// <para>Note: This collection is *not* thread-safe. If you need
    /// to delete/update child elements, do this in a lock on the 
    /// collection. Sample code:
    /// <code><![CDATA[
    /// lock (SyncRoot) // <-- SyncRoot is from BindableList
    /// {
    ///   using (var tx = ServiceLocator.Get<ORMManager>().Begin())
    ///   {
    ///      // delete child from the collection
    ///      tx.Delete(child);
    ///   }
    /// }
    /// ]]></code>
    /// </para>
    /// </remarks>
    public class ORMCollectionImpl<T> : BindableList<T>, 
        IORMCollection,
        IORMCollectionInternal
        where T :class, IORMEnabled
    {
        #region Constructors

        public ORMCollectionImpl(IORMEnabled owner)
            : this(owner, null)
        {}

        public ORMCollectionImpl(IORMEnabled owner, IORMCreateHelper<T> helper)
            : base(true)
        {
            BindingSyncMode = BindingSyncMode.Async;
            m_Owner = owner;
            // With no owner given, a collection that is itself IORMEnabled, such as
            // ORMBindableList, owns itself.
            if (m_Owner == null && this is IORMEnabled)
                m_Owner = ((IORMEnabled)this);

            m_CreateHelper = helper;
        }
        #endregion Constructors

        #region IORMCollection

        public virtual IORMEnabled CreateChild(string id, IORMTransaction tx)
        {
            DebugUtil.AssertNotNullOrEmpty(id);
            DebugUtil.AssertNotNull(tx);

            // Marks the owner as updated in the transaction, with null values, before its children
            // change.
            if (!IsUpdating)
            {
                tx.Update(m_Owner, values: null);
            }

            T item = default(T);
            if (m_CreateHelper != null)
            {
                item = m_CreateHelper.Create();
            }
            else
            {
                // Requires T to have a public parameterless constructor; a failure is logged and
                // rethrown unchanged.
                try
                {
                    item = Activator.CreateInstance<T>();
                }
                catch
                {
                    Log.Warning(string.Format("Unable to create an instance of type {0} for ID {1}.", typeof(T).FullName, id));
                    throw;
                }
            }

            DebugUtil.AssertNotNull(item);

            // InitORM may already add the item to an ORMBase owner's Children; Add below adds it
            // to this list only if it is not already there.
            item.InitORM(id, m_Owner, tx);

            if (!Contains(item))
                Add(item);

            return item;
        }
        
        /// <summary>
        /// Linear search with ordinal, case-sensitive matching; returns the first match or null.
        /// </summary>
        public IORMEnabled Find(string id)
        {
            foreach (IORMEnabled item in this)
            {
                if (item.ObjectID.Equals(id))
                    return item;
            }
            
            return null;
        }

        public IORMEnabled Find(string id, out int index)
        {
            index = -1;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ObjectID.Equals(id))
                {
                    index = i;
                    return this[index];
                }
            }

            return null;
        }
        public  virtual  bool Delete(string id, IORMTransaction tx)
        {
            DebugUtil.AssertNotNullOrEmpty(id);
            DebugUtil.AssertNotNull(tx);

            if (Count < 0)
                return false;

            if (!IsUpdating)
            {
                tx.Update(m_Owner, values: null);
            }

            int i = -1;
            if (Find(id, out i) != null)
            {
                // Removes the child from this list directly; no tx.Delete is issued for it.
                RemoveAt(i);                
                return true;
            }


            return false;
        }

        /// <summary>
        /// All deletes every child; Exclude calls tx.Delete for each ID in deleteList; Include
        /// deletes every child whose ID is not in deleteList. An empty Include list is treated as
        /// All.
        /// </summary>
        public virtual void Delete(List<string> deleteList, ORMManager.DeleteMode mode, IORMTransaction tx)
        { 
            if (Count < 0)
                return;

            if (!IsUpdating)
            {
                tx.Update(m_Owner, values: null);
            }

            /* in case when deleteList is empty, we have to act as
             * the mode is all, in order to make the behavior of
             * the framework consistent*/
            if (mode == ORMManager.DeleteMode.Include
                && deleteList.Count == 0)
            {
                mode = ORMManager.DeleteMode.All;
            }

            switch (mode)
            {
                case ORMManager.DeleteMode.All:
                    int index = 0;
                
                    // Runs once per child present at the start. tx.Delete is expected to remove
                    // the child from this list; if the count did not drop by exactly one, index
                    // moves past that child. For example, with items A, B and C, where B stays
                    // after its delete: A is removed (index 0), B stays (index becomes 1), C is
                    // removed.
                    for(int count = this.Count; count > 0; count--)
                    {
                        int before = this.Count;

                        tx.Delete(this[index]);
                        
                        if(before - 1 != this.Count)
                            index++;
                    }

                    break;

                case ORMManager.DeleteMode.Exclude:

                    // Deletes by ID through the transaction, whether or not the ID belongs to this
                    // collection.
                    foreach (string id in deleteList)
                    {

                        tx.Delete(id);
                    }

                    break;

                case ORMManager.DeleteMode.Include:

                    // copy in a separate array ...
                    // ... to avoid modifying the collection!
                    T[] allItems = ToArray();

                    T[] allItemsSorted;

                    // Above 50 children, sorting plus binary search replaces the nested loop,
                    // which costs deleteList.Count times Count comparisons.
                    if (this.Count > 50)
                    {
                        Array.Sort(allItems, ORMIDComparer<T>.Instance);
                        allItemsSorted = new T[allItems.Length];
                        // Searches run on the unchanged copy, which keeps the same order as
                        // allItems, so the nulls written into allItems never disturb a search and
                        // each found index is valid in both.
                        Array.Copy(allItems, allItemsSorted, allItems.Length);

                        for (int i = 0; i < deleteList.Count; i++)
                        {
                            // This non-generic BinarySearch compares a string with T items through
                            // IComparer.Compare(object, object), which uses ToString for the
                            // string and ObjectID for the item.
                            int idx = Array.BinarySearch(allItemsSorted, deleteList[i], ORMIDComparer<T>.Instance);
                            if (idx >= 0)
                                allItems[idx]= null;

                        }
                    }
                    else
                    {
                        for (int i = 0; i < deleteList.Count; i++)
                        {
                            for (int j = 0; j < allItems.Length; j++)
                            {
                                if (allItems[j] != null
                                     && allItems[j].ObjectID.Equals(deleteList[i]))
                                {
                                    allItems[j] = null;
                                    break;
                                }
                            }
                        }
                    }

                    // Entries nulled above are kept and skipped; all others are deleted. For
                    // example, with 60 children and deleteList ["a"], only "a" survives.
                    foreach (T child in allItems)
                    {
                        IORMEnabled itemToDelete = child as IORMEnabled;
                        if (itemToDelete != null)
                        {
                            tx.Delete(itemToDelete);
                        }
                    }

                    break;

            }
        }
        public void Clear(IORMTransaction tx)
        {
            DebugUtil.AssertNotNull(tx);

            if (!IsUpdating)
            {
                tx.Update(m_Owner, values: null);
            }

            // Deletes through the transaction first; base.Clear then drops any child that
            // tx.Delete left in the list.
            Delete(null, ORMManager.DeleteMode.All, tx);
            base.Clear();
        }

        /// <summary>
        /// Called from a child's InitORM to register it without a transaction; obj must be a T.
        /// </summary>
        void IORMCollectionInternal.Add(IORMEnabled obj)
        {
            T item = obj as T;
            DebugUtil.AssertNotNull(item);
            base.Add(item);
        }

        #endregion

        #region private/member
        /// <summary>
        /// The object reported to tx.Update whenever this collection changes.
        /// </summary>
        private IORMEnabled m_Owner;
        IORMCreateHelper<T> m_CreateHelper;
        #endregion private/member
    }
}
