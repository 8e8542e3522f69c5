/*
 * Turns a bindable list into an ORM node itself. It passes a null owner to ORMCollectionImpl, so
 * the list becomes its own owner, and Children returns the list. InitORM registers the list with
 * an ORMBase parent and with the transaction. EndUpdate raises the list's own ORMUpdateComplete
 * after the base class finishes.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Service;
using TORRILOR.Util.Collections;
using TORRILOR.Util;
using TORRILOR.Threading;


namespace TORRILOR.Model.ORM
{
    public class ORMBindableList<T> : ORMCollectionImpl<T>, IORMEnabled, IORMEnabledInternal where T : class, IORMEnabled
    {
        #region Constructor/Destructor
        public ORMBindableList() : this(null) { }

        /// <summary>
        /// The optional helper is handed on to ORMCollectionImpl.CreateChild; with null, children
        /// are made by their parameterless constructor.
        /// </summary>
        public ORMBindableList(IORMCreateHelper<T> helper)
            : base(null, helper)
        {
            this.m_ID = "ORM<>INVALID";
            this.BindingSyncMode = BindingSyncMode.Async;
        }

        public void Refresh()
        {
            using (var tx = ServiceLocator.Get<ORMManager>().Begin())
            {
                tx.Refresh(this);
            }
        }
        #endregion

        #region override

        public string ObjectID
        {
            get { return m_ID; }
        }

        public bool IsObjectIDValid
        {
            get { return !StringUtil.MatchTextAndCase(m_ID, "ORM<>INVALID"); }
        }

        public IORMEnabled Parent
        {
            get { return m_Parent; }
        }

        /// <summary>
        /// The list is its own child collection, so children created through it land in this list.
        /// </summary>
        public IORMCollection Children
        {
            get { return this; }
        }

        public bool Deleted { get; set; }

        public virtual ORMDeleteMode DeleteMode { get; set; }

        public virtual void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            DebugUtil.AssertNotNullOrEmpty(id);
            DebugUtil.AssertNotNull(tx);

            this.m_ID = id;
            this.m_Parent = parent;

            if (parent != null && parent is ORMBase)
            {
                (parent as ORMBase).InitChildren();

                ((IORMCollectionInternal)(parent as ORMBase).Children).Add(this);

                // This test always holds here, so every list attached to an ORMBase parent becomes
                // ClearOnly.
                if (this is ORMBindableList<T>)
                    DeleteMode = ORMDeleteMode.ClearOnly;

            }

            tx.Add(this);
        }

        public override void BeginUpdate()
        {
            base.BeginUpdate();
        }

        /// <summary>
        /// Does nothing; the list's content changes through CreateChild and Delete, not through
        /// values.
        /// </summary>
        public virtual void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
        }

        /// <summary>
        /// BindingSyncMode decides whether the event is queued or raised before EndUpdate returns.
        /// </summary>
        public override void EndUpdate()
        {
            base.EndUpdate();
            if (this.BindingSyncMode == BindingSyncMode.Async)
            {
                m_ORMUpdateComplete.RaiseAsync(this, EventArgs.Empty);
            }
            else
            {
                m_ORMUpdateComplete.Raise(this, EventArgs.Empty);
            }
        }

        public event EventHandler ORMUpdateComplete
        {
            add { m_ORMUpdateComplete.Add(value); }
            remove { m_ORMUpdateComplete.Remove(value); }
        }
        private WeakEvent m_ORMUpdateComplete = new WeakEvent();
        #endregion override

        #region private/member

        string m_ID;
        IORMEnabled m_Parent;
        #endregion private/member

    }
}
