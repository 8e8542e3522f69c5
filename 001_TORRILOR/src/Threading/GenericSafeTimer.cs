using System;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// A <see cref="SafeTimer"/> that calls a TimerCallback on each tick. It starts running at
    /// once. A callback marked UISynchronizationRequired (or bound to a dispatcher object) runs on
    /// the UI thread, and the tick lasts until it has run there.
    /// </summary>
    public class GenericSafeTimer : SafeTimer
    {
        private readonly TimerCallback m_Callback;

        /// <summary>
        /// Creates a running timer whose first tick comes after one period.
        /// </summary>
        /// <param name="name">Name used when logging.</param>
        /// <param name="callback">Called on every tick with a null state.</param>
        /// <param name="period">Time between ticks.</param>
        public GenericSafeTimer(string name, TimerCallback callback, TimeSpan period)
            : this(name, callback, null, period, period)
        {
        }

        /// <summary>
        /// Creates a running timer.
        /// </summary>
        /// <param name="name">Name used when logging.</param>
        /// <param name="callback">Called on every tick.</param>
        /// <param name="state">Object handed to the callback.</param>
        /// <param name="dueTime">Time to the first tick.</param>
        /// <param name="period">Time between ticks.</param>
        public GenericSafeTimer(string name, TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
            : base(name, state, dueTime, period)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            m_Callback = callback;
            Enable = true;
        }

        /// <summary>
        /// Runs the callback, on the UI thread when it asks for it.
        /// </summary>
        protected override void OnTick(object state)
        {
            if (CallbackDispatcher.RequiresUISync(m_Callback))
            {
                CallbackDispatcher.Invoke(m_Callback, state);
            }
            else
            {
                m_Callback(state);
            }
        }
    }
}
