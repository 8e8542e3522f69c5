using System;
using System.Collections.Generic;

namespace TORRILOR.Util
{
    /// <summary>
    /// Holds the current state of an object and raises <see cref="OnStateChange"/> when it moves
    /// to a different one. Any state can follow any other; the owner decides which moves make
    /// sense. Thread-safe.
    /// </summary>
    /// <typeparam name="T">The state type, usually an enum.</typeparam>
    public class StateMachine<T>
    {
        private static readonly EqualityComparer<T> s_Comparer = EqualityComparer<T>.Default;

        private readonly object m_Lock = new object();
        private T m_Current;

        /// <summary>
        /// Creates the machine in its initial state; no event is raised for it.
        /// </summary>
        public StateMachine(T initialState)
        {
            m_Current = initialState;
        }

        /// <summary>
        /// Raised after the state changed, with this machine as sender, on the thread that moved
        /// it. Not raised when a move keeps the same state.
        /// </summary>
        public event EventHandler OnStateChange;

        /// <summary>
        /// The current state.
        /// </summary>
        public T Current
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Current;
                }
            }
        }

        /// <summary>
        /// True when the current state is any of the given ones.
        /// </summary>
        public bool CheckState(params T[] states)
        {
            T current = Current;
            foreach (T state in states)
            {
                if (s_Comparer.Equals(current, state))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves to the state and raises OnStateChange if it differs from the current one.
        /// </summary>
        public void MoveToState(T state)
        {
            lock (m_Lock)
            {
                if (s_Comparer.Equals(m_Current, state))
                {
                    return;
                }
                m_Current = state;
            }

            EventHandler handler = OnStateChange;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
