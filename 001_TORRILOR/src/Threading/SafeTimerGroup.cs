using System;
using System.Collections.Generic;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// Named timers owned together: they are looked up by name and all disposed with the group.
    /// </summary>
    public class SafeTimerGroup : IDisposable
    {
        private readonly Dictionary<string, SafeTimer> m_Timers = new Dictionary<string, SafeTimer>();
        private bool m_bDisposed;

        /// <summary>
        /// Creates a running timer in the group. A timer already in the group under the same name
        /// is disposed and replaced.
        /// </summary>
        /// <param name="name">Name to find the timer by.</param>
        /// <param name="callback">Called on every tick.</param>
        /// <param name="state">Object handed to the callback.</param>
        /// <param name="dueTime">Time to the first tick.</param>
        /// <param name="period">Time between ticks.</param>
        /// <returns>The new timer.</returns>
        public SafeTimer Add(string name, TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
        {
            SafeTimer previous;
            SafeTimer timer;
            lock (m_Timers)
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                m_Timers.TryGetValue(name, out previous);
                timer = new GenericSafeTimer(name, callback, state, dueTime, period);
                m_Timers[name] = timer;
            }

            if (previous != null)
            {
                previous.Dispose();
            }
            return timer;
        }

        /// <summary>
        /// The timer added under the name, or null.
        /// </summary>
        public SafeTimer Find(string name)
        {
            lock (m_Timers)
            {
                SafeTimer timer;
                return m_Timers.TryGetValue(name, out timer) ? timer : null;
            }
        }

        /// <summary>
        /// Disposes every timer of the group; later Adds throw.
        /// </summary>
        public void Dispose()
        {
            List<SafeTimer> timers;
            lock (m_Timers)
            {
                if (m_bDisposed)
                {
                    return;
                }
                m_bDisposed = true;
                timers = new List<SafeTimer>(m_Timers.Values);
                m_Timers.Clear();
            }

            foreach (SafeTimer timer in timers)
            {
                timer.Dispose();
            }
        }
    }
}
