/*
 * Base class for objects managed by the ORM tree. A new object carries the sentinel ID
 * "ORM<>INVALID" until InitORM assigns a real ID, links it into its parent's lazily created child
 * collection and adds it to the transaction. BeginUpdate and EndUpdate bracket a batch of changes:
 * notifications are switched off, then switched back on and ORMUpdateComplete is raised, either
 * asynchronously or synchronously depending on BindingSyncMode. Equality and hashing use the
 * ObjectID, except while it is still the sentinel.
 */
using System;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Threading;

namespace TORRILOR.Model.ORM
{
    public abstract class ORMBase : BindableObject, 
        IORMEnabled, 
        IORMEnabledInternal,
        IEquatable<ORMBase>
    {
        #region Constructor/Destructor

        public ORMBase()
        {
            this.Deleted = false;
            this.DeleteMode = ORMDeleteMode.Delete;

            // Sentinel ID; IsObjectIDValid, Equals and GetHashCode all test for this exact text.
            m_ID = "ORM<>INVALID";
            m_UpdateCount = 0;

            // Binding notifications are raised asynchronously at background priority unless a
            // subclass changes these.
            BindingSyncMode = BindingSyncMode.Async;
            BindingSyncPriority = SynchronizationPriority.Background;
        }

        #endregion

        #region IORMEnabled Members

        public virtual void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            m_ID = id;
            m_Parent = parent;

            // Only ORMBase parents get the child registered; any other parent is stored but not
            // linked.
            if (m_Parent != null && parent is ORMBase)
            {

                (parent as ORMBase).InitChildren();
                
                ((IORMCollectionInternal)(parent as ORMBase).Children).Add(this);

                // A collection attached to a parent is set to ClearOnly.
                if (this is IORMCollection)
                {
                     DeleteMode = ORMDeleteMode.ClearOnly;
                }

            }

            // Every initialised object is added to the transaction, with or without a parent.
            tx.Add(this);
        }
        /// <summary>
        /// Creates the child collection on first use so that objects without children carry none.
        /// </summary>
        internal void InitChildren()
        {
            if (m_Children == null)
                m_Children = new ORMCollectionImpl<IORMEnabled>(this);
        }

        public string ObjectID
        {
            get { return m_ID; }
        }

        public bool IsObjectIDValid
        {
            // Ordinal, case-sensitive check against the sentinel, assuming MatchTextAndCase means
            // an exact match.
            get { return !StringUtil.MatchTextAndCase(m_ID, "ORM<>INVALID"); }
        }

        public IORMEnabled Parent
        {
            get { return m_Parent; }
        }

        public IORMCollection Children
        {
            get { return m_Children; }
        }

        public bool Deleted { get; set; }

        public virtual ORMDeleteMode DeleteMode { get; set; }

        public int UpdateCount
        {
            get { return m_UpdateCount; }
        }

        public bool IsUpdating
        {
            get { return m_bUpdating; }
        }

        public void Refresh()
        {
            using (var tx = ServiceLocator.Get<ORMManager>().Begin())
            {
                tx.Refresh(this);
            }
        }
        /// <summary>
        /// A second BeginUpdate is ignored while updating, so UpdateCount counts batches, not
        /// calls.
        /// </summary>
        public virtual void BeginUpdate()
        {
            if (this.IsUpdating)
                return;

            m_bUpdating = true;

            // Change notifies stay off until EndUpdate turns them back on.
            EnableChangeNotifies(false, true);
            m_UpdateCount++;
        }

        /// <summary>
        /// The base implementation stores no values; it only marks the parent as updated in the
        /// transaction, passing null values.
        /// </summary>
        public virtual void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            if (Parent != null)
                tx.Update(m_Parent, values: null);
        }

        public virtual void EndUpdate()
        {
            m_bUpdating = false;
            EnableChangeNotifies(true);
            // EndUpdate does not check IsUpdating, so it re-enables notifies and raises the event
            // even without a matching BeginUpdate.
            if (this.BindingSyncMode == BindingSyncMode.Async)
            {
                m_ORMUpdateComplete.RaiseAsync(BindingSyncPriority, this, EventArgs.Empty);
            }
            else
            {
                m_ORMUpdateComplete.Raise(BindingSyncPriority, this, EventArgs.Empty);
            }
        }

        public event EventHandler ORMUpdateComplete
        {
            add { m_ORMUpdateComplete.Add(value); }
            remove { m_ORMUpdateComplete.Remove(value); }
        }
        /// <summary>
        /// Handlers are held by a WeakEvent.
        /// </summary>
        private WeakEvent m_ORMUpdateComplete = new WeakEvent();

        #endregion

        #region IEquatable<ORMBase> Members

        public bool Equals(ORMBase other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // Two distinct objects that both still have the sentinel ID are never equal.
            if (StringUtil.MatchTextAndCase(ObjectID, "ORM<>INVALID"))
                return false;
            return StringUtil.MatchTextAndCase(ObjectID, other.ObjectID);
        }

        #endregion
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (object.ReferenceEquals(this, obj))
                return true;

            if (obj is ORMBase)
            {
                if (StringUtil.MatchTextAndCase(ObjectID, "ORM<>INVALID"))
                    return false;
                return StringUtil.MatchTextAndCase(ObjectID, ((ORMBase)obj).ObjectID);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Matching Equals: an object without a real ID hashes by identity, because it equals
            // only itself.
            if (StringUtil.MatchTextAndCase(m_ID, "ORM<>INVALID"))
                return base.GetHashCode();

            return ObjectID.GetHashCode();
        }

        #region private/member

        private string m_ID;
        private IORMEnabled m_Parent;
        private IORMCollection m_Children;
        private int m_UpdateCount;
        private volatile bool m_bUpdating; 

        #endregion private/member
    }
}
