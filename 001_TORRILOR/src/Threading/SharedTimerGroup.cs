using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// One process-wide timer, found by name, that calls many subscribers on each tick, so that
    /// many objects updating at the same rate share a single timer. Each subscriber that asks for
    /// the UI thread (UISynchronizationRequired) is called there. A tick that comes while the
    /// previous one still runs is skipped.
    /// </summary>
    public sealed class SharedTimerGroup : IDisposable
    {
        private static readonly Dictionary<string, SharedTimerGroup> s_Groups = new Dictionary<string, SharedTimerGroup>();

        private readonly string m_Name;
        private readonly TimeSpan m_Period;
        private readonly bool m_bDisposeWhenEmpty;
        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();
        private SafeTimer m_Timer;

        private SharedTimerGroup(string name, TimeSpan period, bool disposeWhenEmpty)
        {
            m_Name = name;
            m_Period = period;
            m_bDisposeWhenEmpty = disposeWhenEmpty;
            m_Timer = CreateTimer();
        }

        /// <summary>
        /// The group of this name, created with the period when there is none yet. An existing
        /// group keeps the period it was created with.
        /// </summary>
        /// <param name="name">Name shared by the subscribers.</param>
        /// <param name="period">Time between ticks, used only when the group is created.</param>
        /// <param name="disposeWhenEmpty">When true, the group stops its timer and forgets its
        /// name once its last subscription is disposed; the next FindOrCreate makes a new one.
        /// Used only when the group is created.</param>
        public static SharedTimerGroup FindOrCreate(string name, TimeSpan period, bool disposeWhenEmpty)
        {
            lock (s_Groups)
            {
                SharedTimerGroup group;
                if (!s_Groups.TryGetValue(name, out group))
                {
                    group = new SharedTimerGroup(name, period, disposeWhenEmpty);
                    s_Groups.Add(name, group);
                }
                return group;
            }
        }

        /// <summary>
        /// The name the group was created with.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Subscribes a callback to every tick of the group. Dispose the result to unsubscribe.
        /// </summary>
        /// <param name="callback">Called on every tick.</param>
        /// <param name="state">Object handed to the callback.</param>
        public IDisposable Add(TimerCallback callback, object state)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            Subscription subscription = new Subscription(this, callback, state);
            lock (s_Groups)
            {
                if (m_Timer == null)
                {
                    // Disposed between FindOrCreate and Add (its last subscriber left): hand over
                    // to the group now registered under the name, or come back to life as it.
                    SharedTimerGroup registered;
                    if (s_Groups.TryGetValue(m_Name, out registered) && registered != this)
                    {
                        return registered.Add(callback, state);
                    }
                    s_Groups[m_Name] = this;
                    m_Timer = CreateTimer();
                }
                m_Subscriptions.Add(subscription);
            }
            return subscription;
        }

        /// <summary>
        /// Stops the timer, drops all subscriptions and forgets the group's name. A later Add on
        /// this object starts it again under its name if no other group took the name.
        /// </summary>
        public void Dispose()
        {
            SafeTimer timer;
            lock (s_Groups)
            {
                timer = m_Timer;
                m_Timer = null;
                m_Subscriptions.Clear();
                SharedTimerGroup registered;
                if (s_Groups.TryGetValue(m_Name, out registered) && registered == this)
                {
                    s_Groups.Remove(m_Name);
                }
            }

            if (timer != null)
            {
                timer.Dispose();
            }
        }

        private SafeTimer CreateTimer()
        {
            GenericSafeTimer timer = new GenericSafeTimer(m_Name, OnTick, null, m_Period, m_Period);
            timer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;
            timer.EnableLogging = false;
            return timer;
        }

        private void Remove(Subscription subscription)
        {
            SafeTimer timer = null;
            lock (s_Groups)
            {
                m_Subscriptions.Remove(subscription);
                if (m_Subscriptions.Count == 0 && m_bDisposeWhenEmpty)
                {
                    timer = m_Timer;
                    m_Timer = null;
                    SharedTimerGroup registered;
                    if (s_Groups.TryGetValue(m_Name, out registered) && registered == this)
                    {
                        s_Groups.Remove(m_Name);
                    }
                }
            }

            if (timer != null)
            {
                timer.Dispose();
            }
        }

        private void OnTick(object unused)
        {
            Subscription[] subscriptions;
            lock (s_Groups)
            {
                subscriptions = m_Subscriptions.ToArray();
            }

            foreach (Subscription subscription in subscriptions)
            {
                // One failing subscriber must not keep the others from their tick.
                try
                {
                    subscription.Invoke();
                }
                catch (Exception ex)
                {
                    Trace.TraceError("SharedTimerGroup '" + m_Name + "': subscriber failed: " + ex);
                }
            }
        }

        /// <summary>
        /// One subscriber; disposing it unsubscribes.
        /// </summary>
        private sealed class Subscription : IDisposable
        {
            private SharedTimerGroup m_Group;
            private readonly TimerCallback m_Callback;
            private readonly object m_State;

            public Subscription(SharedTimerGroup group, TimerCallback callback, object state)
            {
                m_Group = group;
                m_Callback = callback;
                m_State = state;
            }

            public void Invoke()
            {
                if (m_Group != null)
                {
                    CallbackDispatcher.Invoke(m_Callback, m_State);
                }
            }

            public void Dispose()
            {
                SharedTimerGroup group = Interlocked.Exchange(ref m_Group, null);
                if (group != null)
                {
                    group.Remove(this);
                }
            }
        }
    }
}
