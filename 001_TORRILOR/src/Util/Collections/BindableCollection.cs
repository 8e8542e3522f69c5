using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using TORRILOR.Threading;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// Base of the bindable collections: raises CollectionChanged and PropertyChanged on the UI
    /// thread according to BindingSyncMode, batches changes between BeginUpdate and EndUpdate, and
    /// can hold changes back through EnableChangeNotifies.
    /// </summary>
    /// <remarks>
    /// Changes made between BeginUpdate and EndUpdate, or while notifications are held back with
    /// caching on, reach listeners as a single Reset. In Async mode a change made off the UI
    /// thread is posted to the UI thread as a Reset, because by the time it is handled the indices
    /// of a detailed change may no longer be right.
    /// </remarks>
    public abstract class BindableCollection : BindableObject, IBindableCollection
    {
        #region Fields

        private static readonly PropertyChangedEventArgs s_CountChanged = new PropertyChangedEventArgs("Count");
        private static readonly PropertyChangedEventArgs s_ItemsChanged = new PropertyChangedEventArgs("Item[]");
        private static readonly NotifyCollectionChangedEventArgs s_Reset = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);

        private readonly object m_SyncRoot = new object();

        /// <summary>
        /// The lock of this collection; it is the monitor of SyncRoot, so lock (SyncRoot) and
        /// m_Lock.SafeEnter() exclude each other.
        /// </summary>
        protected readonly ISafeLock m_Lock;

        private int m_UpdateCount;
        private bool m_bSuppressNotify;
        private bool m_bCacheNotify;
        private bool m_bPendingChange;
        private int m_PostedReset;
        private int m_UpdateCountTotal;

        #endregion

        /// <summary>
        /// Creates the collection with asynchronous notification.
        /// </summary>
        protected BindableCollection()
        {
            m_Lock = new MonitorLock(m_SyncRoot);
            BindingSyncMode = BindingSyncMode.Async;
            BindingSyncPriority = SynchronizationPriority.Normal;
        }

        #region Events

        /// <summary>
        /// Raised when items are added, removed, moved or replaced, or the whole content changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raised when the outermost EndUpdate closes a batch of changes.
        /// </summary>
        public event EventHandler UpdateEnded;

        #endregion

        #region Properties

        /// <summary>
        /// True between BeginUpdate and the matching EndUpdate.
        /// </summary>
        public bool IsUpdating
        {
            get { return Volatile.Read(ref m_UpdateCount) > 0; }
        }

        /// <summary>
        /// The number of changes made to the collection so far; 0 means it was never filled or
        /// changed.
        /// </summary>
        public int UpdateCount
        {
            get { return Volatile.Read(ref m_UpdateCountTotal); }
        }

        /// <summary>
        /// The object to lock on to keep the collection unchanged while working with it.
        /// </summary>
        public object SyncRoot
        {
            get { return m_SyncRoot; }
        }

        #endregion

        #region Update batching and suppression

        /// <summary>
        /// Starts a batch of changes; calls nest, and every call needs a matching EndUpdate.
        /// </summary>
        public virtual void BeginUpdate()
        {
            Interlocked.Increment(ref m_UpdateCount);
        }

        /// <summary>
        /// Ends a batch of changes. The outermost call raises one Reset if anything changed, then
        /// UpdateEnded.
        /// </summary>
        public virtual void EndUpdate()
        {
            int count = Interlocked.Decrement(ref m_UpdateCount);
            if (count > 0)
            {
                return;
            }

            if (count < 0)
            {
                // Unbalanced EndUpdate: ignore it instead of leaving the collection locked in
                // update mode.
                Interlocked.Exchange(ref m_UpdateCount, 0);
                return;
            }

            if (!m_bSuppressNotify)
            {
                FlushSuppressedChangeNotifies(true);
            }

            EventHandler handler = UpdateEnded;
            if (handler != null)
            {
                Dispatch(handler, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns change notifications on or off.
        /// </summary>
        /// <param name="enable">True to send notifications, false to hold them back.</param>
        /// <param name="suspendCollectionChanged">When turning off: true to remember that changes happened
        /// and announce them (as one Reset) when notifications are turned back on, false to drop
        /// them.</param>
        public new virtual void EnableChangeNotifies(bool enable, bool suspendCollectionChanged)
        {
            base.EnableChangeNotifies(enable, suspendCollectionChanged);
            if (enable)
            {
                m_bSuppressNotify = false;
                m_bCacheNotify = false;
                FlushSuppressedChangeNotifies(true);
            }
            else if (!m_bSuppressNotify)
            {
                m_bCacheNotify = suspendCollectionChanged;
                m_bSuppressNotify = true;
            }
        }

        /// <summary>
        /// Forgets the changes held back so far and, if raise is true and there were any,
        /// announces them as one Reset.
        /// </summary>
        /// <param name="raise">True to notify listeners of the held back changes.</param>
        public override void FlushSuppressedChangeNotifies(bool raise)
        {
            base.FlushSuppressedChangeNotifies(raise);
            if (!m_bPendingChange)
            {
                return;
            }

            m_bPendingChange = false;
            if (raise)
            {
                RaiseCollectionChanged(s_Reset);
            }
        }

        #endregion

        #region Raising

        /// <summary>
        /// Enumerates the items.
        /// </summary>
        public abstract IEnumerator GetEnumerator();

        /// <summary>
        /// Announces a change of the items, with Count and Item[] property changes; held back
        /// while updating or while notifications are off.
        /// </summary>
        /// <param name="args">The change.</param>
        protected void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            Interlocked.Increment(ref m_UpdateCountTotal);
            if (IsUpdating || m_bSuppressNotify)
            {
                if (IsUpdating || m_bCacheNotify)
                {
                    m_bPendingChange = true;
                }
                return;
            }

            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                if (BindingSyncMode == BindingSyncMode.Async && NeedsMarshal())
                {
                    // Post one Reset at a time; later changes before it is handled are covered
                    // by it.
                    if (Interlocked.Exchange(ref m_PostedReset, 1) == 0)
                    {
                        UISynchronizationContext.RaiseAsync(BindingSyncPriority, new UIAction(RaisePostedReset));
                    }
                }
                else
                {
                    Dispatch(handler, args);
                }
            }

            RaisePropertyChanged(s_CountChanged);
            RaisePropertyChanged(s_ItemsChanged);
        }

        private void RaisePostedReset()
        {
            Interlocked.Exchange(ref m_PostedReset, 0);
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, s_Reset);
            }
        }

        private static bool NeedsMarshal()
        {
            return UISynchronizationContext.IsInit && !UISynchronizationContext.IsUIThread;
        }

        private void Dispatch(Delegate handler, EventArgs args)
        {
            if (!NeedsMarshal())
            {
                InvokeDirect(handler, args);
            }
            else if (BindingSyncMode == BindingSyncMode.Sync)
            {
                UISynchronizationContext.Raise(BindingSyncPriority, handler, this, args);
            }
            else
            {
                UISynchronizationContext.RaiseAsync(BindingSyncPriority, handler, this, args);
            }
        }

        private void InvokeDirect(Delegate handler, EventArgs args)
        {
            var collectionHandler = handler as NotifyCollectionChangedEventHandler;
            var propertyHandler = handler as PropertyChangedEventHandler;
            if (collectionHandler != null)
            {
                collectionHandler(this, (NotifyCollectionChangedEventArgs)args);
            }
            else if (propertyHandler != null)
            {
                propertyHandler(this, (PropertyChangedEventArgs)args);
            }
            else
            {
                ((EventHandler)handler)(this, args);
            }
        }

        #endregion

        /// <summary>
        /// ISafeLock over a monitor: SafeEnter waits for it, SafeTryEnter gives null when it times
        /// out; disposing the handle releases it.
        /// </summary>
        private sealed class MonitorLock : ISafeLock
        {
            private readonly object m_Monitor;

            public MonitorLock(object monitor)
            {
                m_Monitor = monitor;
            }

            public IDisposable SafeEnter()
            {
                Monitor.Enter(m_Monitor);
                return new Releaser(m_Monitor);
            }

            public IDisposable SafeEnter(string detail)
            {
                return SafeEnter();
            }

            public IDisposable SafeTryEnter(TimeSpan timeout)
            {
                return Monitor.TryEnter(m_Monitor, timeout) ? new Releaser(m_Monitor) : null;
            }

            public IDisposable SafeTryEnter(int timeout)
            {
                return Monitor.TryEnter(m_Monitor, timeout) ? new Releaser(m_Monitor) : null;
            }

            private sealed class Releaser : IDisposable
            {
                private object m_Monitor;

                public Releaser(object monitor)
                {
                    m_Monitor = monitor;
                }

                public void Dispose()
                {
                    object monitor = Interlocked.Exchange(ref m_Monitor, null);
                    if (monitor != null)
                    {
                        Monitor.Exit(monitor);
                    }
                }
            }
        }
    }
}
