using System;
using System.Diagnostics;
using System.Threading;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Threading
{
    /// <summary>
    /// A named periodic timer that never lets an exception out of a tick and decides through
    /// <see cref="Behaviour"/> what happens to a tick that comes while the previous one still
    /// runs. It ticks on a thread-pool thread; derived classes say what a tick does.
    /// </summary>
    public abstract class SafeTimer : IDisposableEx
    {
        /// <summary>
        /// What to do with a tick that comes while the previous tick is still running.
        /// </summary>
        public enum ReentrantBehaviour
        {
            /// <summary>
            /// The overlapping tick is skipped; the timer keeps its schedule.
            /// </summary>
            Ignore,

            /// <summary>
            /// The timer is held while a tick runs, so the next tick is cancelled and comes one
            /// full period after the running tick ends.
            /// </summary>
            CancelNext,

            /// <summary>
            /// The overlapping tick waits and runs after the current one, never alongside it.
            /// </summary>
            EnqueueReentrant
        }

        private readonly string m_Name;
        private readonly object m_State;
        private readonly object m_RunLock = new object();
        private readonly object m_TimerLock = new object();
        private Timer m_Timer;
        private TimeSpan m_DueTime;
        private TimeSpan m_Period;
        private bool m_bEnabled;
        private long m_LastUpdateTicks;
        private volatile bool m_bDisposing;
        private volatile bool m_bDisposed;

        /// <summary>
        /// Creates a stopped timer; set <see cref="Enable"/> to start it.
        /// </summary>
        /// <param name="name">Name used when logging.</param>
        /// <param name="state">Object handed to every tick.</param>
        /// <param name="dueTime">Time to the first tick.</param>
        /// <param name="period">Time between ticks.</param>
        protected SafeTimer(string name, object state, TimeSpan dueTime, TimeSpan period)
        {
            m_Name = name;
            m_State = state;
            m_DueTime = dueTime;
            m_Period = period;
            Behaviour = ReentrantBehaviour.Ignore;
            EnableLogging = true;
            m_LastUpdateTicks = DateTime.Now.Ticks;
            m_Timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// The name given at construction.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// How overlapping ticks are handled. Ignore by default.
        /// </summary>
        public ReentrantBehaviour Behaviour { get; set; }

        /// <summary>
        /// When true (the default) every tick is traced; failures are traced either way.
        /// </summary>
        public bool EnableLogging { get; set; }

        /// <summary>
        /// When the last tick finished, or when the timer was created if none has yet.
        /// </summary>
        public DateTime LastUpdateTime
        {
            get { return new DateTime(Interlocked.Read(ref m_LastUpdateTicks)); }
        }

        /// <summary>
        /// Starts (from the due time) or stops the timer. A disposed timer stays stopped.
        /// </summary>
        public bool Enable
        {
            get { return m_bEnabled && !IsDisposingOrDisposed; }
            set
            {
                lock (m_TimerLock)
                {
                    if (IsDisposingOrDisposed)
                    {
                        return;
                    }
                    m_bEnabled = value;
                    Schedule(value ? m_DueTime : Timeout.InfiniteTimeSpan);
                }
            }
        }

        /// <summary>
        /// Sets new due time and period; an enabled timer restarts from the new due time.
        /// </summary>
        public void Change(TimeSpan dueTime, TimeSpan period)
        {
            lock (m_TimerLock)
            {
                m_DueTime = dueTime;
                m_Period = period;
                if (m_bEnabled && !IsDisposingOrDisposed)
                {
                    Schedule(dueTime);
                }
            }
        }

        /// <summary>
        /// True once Dispose has finished.
        /// </summary>
        public bool IsDisposed
        {
            get { return m_bDisposed; }
        }

        /// <summary>
        /// True while Dispose runs.
        /// </summary>
        public bool IsDisposing
        {
            get { return m_bDisposing; }
        }

        /// <summary>
        /// IsDisposing || IsDisposed.
        /// </summary>
        public bool IsDisposingOrDisposed
        {
            get { return m_bDisposing || m_bDisposed; }
        }

        /// <summary>
        /// Stops the timer for good. Safe to call from inside a tick; a running tick is not waited
        /// for.
        /// </summary>
        public void Dispose()
        {
            lock (m_TimerLock)
            {
                if (IsDisposingOrDisposed)
                {
                    return;
                }
                m_bDisposing = true;
                m_bEnabled = false;
            }

            try
            {
                Dispose(true);
            }
            finally
            {
                m_bDisposed = true;
                m_bDisposing = false;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the underlying timer. Overrides must call the base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Timer timer = Interlocked.Exchange(ref m_Timer, null);
                if (timer != null)
                {
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// The work of one tick.
        /// </summary>
        /// <param name="state">The state given at construction.</param>
        protected abstract void OnTick(object state);

        private void Schedule(TimeSpan dueTime)
        {
            Timer timer = m_Timer;
            if (timer != null)
            {
                try
                {
                    timer.Change(dueTime, dueTime == Timeout.InfiniteTimeSpan ? Timeout.InfiniteTimeSpan : m_Period);
                }
                catch (ObjectDisposedException)
                {
                    // Disposed meanwhile: there is nothing left to schedule.
                }
            }
        }

        private void OnTimer(object unused)
        {
            if (!Enable)
            {
                return;
            }

            ReentrantBehaviour behaviour = Behaviour;
            if (behaviour == ReentrantBehaviour.EnqueueReentrant)
            {
                Monitor.Enter(m_RunLock);
            }
            else if (!Monitor.TryEnter(m_RunLock))
            {
                if (EnableLogging)
                {
                    Trace.WriteLine("SafeTimer '" + m_Name + "': tick skipped, previous tick still running");
                }
                return;
            }

            try
            {
                if (behaviour == ReentrantBehaviour.CancelNext)
                {
                    lock (m_TimerLock)
                    {
                        Schedule(Timeout.InfiniteTimeSpan);
                    }
                }

                // A queued tick may find the timer stopped by the one before it.
                if (Enable)
                {
                    RunTick();
                }
            }
            finally
            {
                if (behaviour == ReentrantBehaviour.CancelNext)
                {
                    lock (m_TimerLock)
                    {
                        if (m_bEnabled && !IsDisposingOrDisposed)
                        {
                            Schedule(m_Period);
                        }
                    }
                }
                Monitor.Exit(m_RunLock);
            }
        }

        private void RunTick()
        {
            if (EnableLogging)
            {
                Trace.WriteLine("SafeTimer '" + m_Name + "': tick");
            }

            try
            {
                OnTick(m_State);
            }
            catch (Exception ex)
            {
                Trace.TraceError("SafeTimer '" + m_Name + "': tick failed: " + ex);
            }
            finally
            {
                Interlocked.Exchange(ref m_LastUpdateTicks, DateTime.Now.Ticks);
            }
        }
    }
}
