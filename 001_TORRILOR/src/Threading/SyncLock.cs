using System;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// A named, re-entrant monitor lock. Enter it with a using block:
    /// <code>using (m_Lock.SafeEnter()) { ... }</code>
    /// The handle must be disposed on the thread that entered.
    /// </summary>
    public class SyncLock : ISafeLock
    {
        private readonly object m_Sync = new object();
        private readonly string m_Name;

        // What the current holder said it was doing; kept for inspection while debugging.
        private string m_OwnerDetail;

        /// <summary>
        /// Creates the lock.
        /// </summary>
        /// <param name="name">Name that identifies the lock when debugging.</param>
        public SyncLock(string name)
        {
            m_Name = name;
        }

        /// <summary>
        /// The name given at construction.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Blocks until the lock is held; dispose the result to release it.
        /// </summary>
        public IDisposable SafeEnter()
        {
            return SafeEnter(null);
        }

        /// <summary>
        /// Blocks until the lock is held; dispose the result to release it.
        /// </summary>
        /// <param name="detail">What the holder does, recorded for debugging.</param>
        public IDisposable SafeEnter(string detail)
        {
            Monitor.Enter(m_Sync);
            return new Handle(this, detail);
        }

        /// <summary>
        /// Waits at most the timeout. Returns the handle, or null when the lock was not taken.
        /// </summary>
        public IDisposable SafeTryEnter(TimeSpan timeout)
        {
            return Monitor.TryEnter(m_Sync, timeout) ? new Handle(this, null) : null;
        }

        /// <summary>
        /// Waits at most the timeout in milliseconds. Returns the handle, or null when the lock
        /// was not taken.
        /// </summary>
        public IDisposable SafeTryEnter(int timeout)
        {
            return Monitor.TryEnter(m_Sync, timeout) ? new Handle(this, null) : null;
        }

        /// <summary>
        /// Name of the lock and what its holder last reported.
        /// </summary>
        public override string ToString()
        {
            return m_OwnerDetail == null ? m_Name : m_Name + " (" + m_OwnerDetail + ")";
        }

        /// <summary>
        /// Releases the lock once, however often it is disposed.
        /// </summary>
        private sealed class Handle : IDisposable
        {
            private SyncLock m_Owner;
            private readonly string m_PreviousDetail;

            public Handle(SyncLock owner, string detail)
            {
                m_Owner = owner;
                m_PreviousDetail = owner.m_OwnerDetail;
                if (detail != null)
                {
                    owner.m_OwnerDetail = detail;
                }
            }

            public void Dispose()
            {
                SyncLock owner = Interlocked.Exchange(ref m_Owner, null);
                if (owner != null)
                {
                    owner.m_OwnerDetail = m_PreviousDetail;
                    Monitor.Exit(owner.m_Sync);
                }
            }
        }
    }
}
