using System;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// A light lock that spins instead of blocking, for very short critical sections. It is not
    /// re-entrant: entering again on the owning thread throws LockRecursionException, so check
    /// <see cref="IsHeldByCurrentThread"/> first where calls can nest. Enter/Exit without
    /// arguments and the lockTaken forms can be mixed.
    /// </summary>
    public sealed class SpinLock
    {
        private const int FREE = 0;

        private readonly bool m_TrackOwner;

        // Managed thread id of the holder, FREE when not held.
        private int m_Owner;

        /// <summary>
        /// Creates a free lock whose Exit checks that the caller is the holder.
        /// </summary>
        public SpinLock()
            : this(true)
        {
        }

        /// <summary>
        /// Creates a free lock.
        /// </summary>
        /// <param name="enableThreadOwnerTracking">When true, Exit from a thread that does not
        /// hold the lock throws SynchronizationLockException.</param>
        public SpinLock(bool enableThreadOwnerTracking)
        {
            m_TrackOwner = enableThreadOwnerTracking;
        }

        /// <summary>
        /// True when the calling thread holds the lock.
        /// </summary>
        public bool IsHeldByCurrentThread
        {
            get { return Volatile.Read(ref m_Owner) == Thread.CurrentThread.ManagedThreadId; }
        }

        /// <summary>
        /// Spins until the lock is held.
        /// </summary>
        public void Enter()
        {
            bool lockTaken = false;
            Enter(ref lockTaken);
        }

        /// <summary>
        /// Spins until the lock is held, then sets lockTaken.
        /// </summary>
        /// <param name="lockTaken">Must be false on entry.</param>
        public void Enter(ref bool lockTaken)
        {
            TryEnter(Timeout.Infinite, ref lockTaken);
        }

        /// <summary>
        /// Spins for at most the timeout (Timeout.Infinite waits forever); lockTaken tells whether
        /// the lock was taken.
        /// </summary>
        /// <param name="millisecondsTimeout">Longest wait in milliseconds.</param>
        /// <param name="lockTaken">Must be false on entry.</param>
        public void TryEnter(int millisecondsTimeout, ref bool lockTaken)
        {
            if (lockTaken)
            {
                throw new ArgumentException("lockTaken must be false on entry", "lockTaken");
            }

            int self = Thread.CurrentThread.ManagedThreadId;
            if (Volatile.Read(ref m_Owner) == self)
            {
                throw new LockRecursionException("SpinLock is already held by this thread");
            }

            int start = Environment.TickCount;
            SpinWait spinner = new SpinWait();
            while (Interlocked.CompareExchange(ref m_Owner, self, FREE) != FREE)
            {
                if (millisecondsTimeout != Timeout.Infinite &&
                    unchecked(Environment.TickCount - start) >= millisecondsTimeout)
                {
                    return;
                }
                spinner.SpinOnce();
            }
            lockTaken = true;
        }

        /// <summary>
        /// Releases the lock.
        /// </summary>
        public void Exit()
        {
            Exit(true);
        }

        /// <summary>
        /// Releases the lock. The release is always a full fence, whatever useMemoryBarrier says.
        /// </summary>
        public void Exit(bool useMemoryBarrier)
        {
            int owner = Volatile.Read(ref m_Owner);
            if (owner == FREE ||
                (m_TrackOwner && owner != Thread.CurrentThread.ManagedThreadId))
            {
                throw new SynchronizationLockException("SpinLock is not held by this thread");
            }
            Interlocked.Exchange(ref m_Owner, FREE);
        }
    }
}
