using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// A light lock that spins instead of blocking, for very short critical sections. It is not
    /// re-entrant: entering again on the owning thread throws LockRecursionException.
    /// </summary>
    public sealed class SpinLock
    {
        private const int FREE = 0;

        // Managed thread id of the holder, FREE when not held.
        private int m_Owner;

        /// <summary>
        /// Spins until the lock is held.
        /// </summary>
        public void Enter()
        {
            int self = Thread.CurrentThread.ManagedThreadId;
            if (Volatile.Read(ref m_Owner) == self)
            {
                throw new LockRecursionException("SpinLock is already held by this thread");
            }

            SpinWait spinner = new SpinWait();
            while (Interlocked.CompareExchange(ref m_Owner, self, FREE) != FREE)
            {
                spinner.SpinOnce();
            }
        }

        /// <summary>
        /// Spins for at most <paramref name="millisecondsTimeout"/> ms; <paramref name="lockTaken"/>
        /// tells whether the lock is now held (and must be released with Exit).
        /// </summary>
        public void TryEnter(int millisecondsTimeout, ref bool lockTaken)
        {
            int self = Thread.CurrentThread.ManagedThreadId;
            if (Volatile.Read(ref m_Owner) == self)
            {
                throw new LockRecursionException("SpinLock is already held by this thread");
            }

            int start = System.Environment.TickCount;
            SpinWait spinner = new SpinWait();
            while (!(lockTaken = Interlocked.CompareExchange(ref m_Owner, self, FREE) == FREE))
            {
                if (unchecked(System.Environment.TickCount - start) >= millisecondsTimeout)
                {
                    return;
                }
                spinner.SpinOnce();
            }
        }

        /// <summary>
        /// Releases the lock.
        /// </summary>
        public void Exit()
        {
            if (Volatile.Read(ref m_Owner) != Thread.CurrentThread.ManagedThreadId)
            {
                throw new SynchronizationLockException("SpinLock is not held by this thread");
            }

            Interlocked.Exchange(ref m_Owner, FREE);
        }
    }
}
