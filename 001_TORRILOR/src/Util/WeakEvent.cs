using System;
using System.Timers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using TORRILOR.Threading;
using TORRILOR.Service;

namespace TORRILOR.Util
{
    /// <summary>
    /// OPEN Event handler implementation. Where the target is assumed to be alive.
    /// </summary>
    /// <typeparam name="TSource">The type of object that is the source of the event.</typeparam>
    /// <typeparam name="TArgs">The type of event arguments parameter.</typeparam>
    internal class StrongEventEntry<TSource, TArgs> : IEventEntry<TSource, TArgs>
    {
        private readonly ClosedForwardingEventHandler m_ClosedHandler;
        private readonly MethodInfo m_Method;

        public bool RequiresUISync { get; private set; }
        public MethodInfo Method { get { return m_Method; } }
        public bool IsAlive { get { return true; } }

        public StrongEventEntry(Delegate handler)
        {
            this.m_Method = handler.Method;
            this.m_ClosedHandler = (ClosedForwardingEventHandler)Delegate.CreateDelegate(typeof(ClosedForwardingEventHandler), null, handler.Method);
            this.RequiresUISync = EventHelper.RequiresUISync(handler);
        }

        public bool Matches(Delegate handler)
        {
            return this.m_Method == handler.Method;
        }

        public bool Invoke(SynchronizationPriority priority, TSource sender, TArgs args)
        {
            if (RequiresUISync && !UISynchronizationContext.IsUIThread)
            {
                UISynchronizationContext.Raise(priority, m_ClosedHandler, new object[] { sender, args });
            }
            else
            {
                m_ClosedHandler(sender, args);
            }

            return true;
        }

        public bool InvokeAsync(SynchronizationPriority priority, TSource sender, TArgs args)
        {
            if (RequiresUISync && !UISynchronizationContext.IsUIThread)
            {
                UISynchronizationContext.RaiseAsync(priority, m_ClosedHandler, new object[] { sender, args });
            }
            else
            {
                m_ClosedHandler.BeginInvoke(sender, args, null, null);
            }

            return true;
        }

        /// <summary>
        /// Open event handler delegate.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private delegate void ClosedForwardingEventHandler(TSource sender, TArgs args);
    }

    /// <summary>
    /// CLOSED Event handler implementation. Where the target is weak.
    /// </summary>
    /// <typeparam name="TTarget">The type of object that receives the event.</typeparam>
    /// <typeparam name="TSource">The type of object that is the source of the event.</typeparam>
    /// <typeparam name="TArgs">The type of event arguments parameter.</typeparam>
    internal class WeakEventEntry<TTarget, TSource, TArgs> : IEventEntry<TSource, TArgs> where TTarget : class
    {
        private readonly WeakReference m_TargetRef;
        private readonly OpenForwardingEventHandler m_OpenHandler;
        // A lambda's closure is referenced only by its delegate, so it is held strongly.
        private readonly object m_ClosureTarget;

        private readonly MethodInfo m_Method;

        public bool RequiresUISync { get; private set; }

        public WeakEventEntry(Delegate handler)
        {
            this.m_OpenHandler = (OpenForwardingEventHandler)Delegate.CreateDelegate(typeof(OpenForwardingEventHandler), null, handler.Method);
            this.m_TargetRef = new WeakReference(handler.Target);
            if (handler.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                this.m_ClosureTarget = handler.Target;
            }
            this.m_Method = handler.Method;
            this.RequiresUISync = EventHelper.RequiresUISync(handler);
        }

        public MethodInfo Method { get { return m_Method; } }
        public bool IsAlive { get { return m_TargetRef.IsAlive; } }

        public bool Matches(Delegate handler)
        {
            return handler.Method == this.m_Method && handler.Target == this.m_TargetRef.Target;
        }

        public bool Invoke(SynchronizationPriority priority, TSource sender, TArgs args)
        {
            try
            {
                TTarget target = this.m_TargetRef.Target as TTarget;

                if (target != null)
                {
                    bool eventSent = false;

                    if (RequiresUISync)
                    {
                        System.Windows.Threading.DispatcherObject dispatcher = target as System.Windows.Threading.DispatcherObject;

                        // Route events to the DispatcherObject, since it is WPF and not windows forms, the dispatcher object
                        // is a lot more efficient than UISynchronization (which only supports windows forms and is relatively slow).
                        if (dispatcher != null && !dispatcher.CheckAccess())
                        {
                            dispatcher.Dispatcher.BeginInvoke(UISynchronizationContext.ToDispatcherPriority(priority), m_OpenHandler, target, new object[] { sender, args });
                            eventSent = true;
                        }
                        else if (!UISynchronizationContext.IsUIThread)
                        {
                            UISynchronizationContext.Raise(priority, m_OpenHandler, new object[] { target, sender, args });
                            eventSent = true;
                        }
                    }

                    if (!eventSent)
                    {
                        m_OpenHandler(target, sender, args);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Synchronous weak event invoke error: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }

            return false;
        }

        public bool InvokeAsync(SynchronizationPriority priority, TSource sender, TArgs args)
        {
            try
            {
                TTarget target = this.m_TargetRef.Target as TTarget;
                if (target != null)
                {
                    UISynchronizationContext.RaiseAsync(priority, m_OpenHandler, new object[] { target, sender, args });
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Asynchronous weak event invoke error: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Open event handler delegate; the receiver is passed as the first argument.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private delegate void OpenForwardingEventHandler(TTarget target, TSource sender, TArgs args);
    }

    /// <summary>
    /// Implementation of a weak event mechanism
    /// </summary>
    public class WeakEvent : WeakEvent<EventArgs>
    {
    }

    public class WeakEvent<TArgs>: WeakEvent<object, TArgs>
    {
    }

    /// <summary>
    /// Implementation of a weak event mechanism
    /// </summary>
    /// <typeparam name="TSender"></typeparam>
    /// <typeparam name="TArgs"></typeparam>
    public class WeakEvent<TSender, TArgs>
    {
        // Store in an array for fast and lockless retrieval.
        private IEventEntry<TSender, TArgs>[] m_InvokeList = EMPTY_LIST;
        private List<IEventEntry<TSender, TArgs>> m_Events;

        private static readonly IEventEntry<TSender, TArgs>[] EMPTY_LIST = new IEventEntry<TSender, TArgs>[0];

        public bool RequiresUISync { get; private set; }

        /// <summary>
        /// The number of event handlers.
        /// </summary>
        public int Count { get { return m_InvokeList.Length; } }

        /// <summary>
        /// Adds an event delegate to the event list. The listener will automatically
        /// be removed if the delegate target object is garbage collected.
        /// Lambda expressions are supported.
        /// </summary>
        /// <param name="handler">The event delegate to invoke.</param>
        /// <exception cref="ArgumentNullException"><paramref name="handler"/> is <see langword="null" />.</exception>
        public void Add(Delegate handler)
        {
            Enforce.ArgumentNotNull(handler);

            if (handler.Target == null)
            {
                this.Add(new StrongEventEntry<TSender, TArgs>(handler));
            }
            else
            {
                // Using the entry implementation which will automatically unwire
                // the event when the event target object is garbage collected.
                Type entryType = typeof(WeakEventEntry<,,>).MakeGenericType(handler.Target.GetType(), typeof(TSender), typeof(TArgs));
                this.Add((IEventEntry<TSender, TArgs>)entryType.GetConstructors()[0].Invoke(new object[] { handler }));
            }
        }

        /// <summary>
        /// Adds the event entry to the collection.
        /// </summary>
        /// <param name="entry">The event entry to register.</param>
        /// <exception cref="ArgumentNullException">The event entry is <see langword="null"/>.</exception>
        /// <remarks>
        /// <para>
        /// If the event source is a managed object and it does not use the well-known weak event pattern
        /// then the garbage cannot be collected because the event source will always contain a strong reference.
        /// </para>
        /// <para>
        /// The listener's method implementation must be static and not use the this parameter.
        /// </para>
        /// <para>
        /// If the listener is required to unregister then it must use a non-static method implementation.
        /// </para>
        /// <para>
        /// A listener is not permitted to hold a strong-reference to the event source or incorrectly keeping
        /// objects alive and preventing garbage collection is possible.
        /// </para>
        /// </remarks>
        public void Add(IEventEntry<TSender, TArgs> entry)
        {
            Enforce.ArgumentNotNull(entry);

            lock (this)
            {
                if (m_Events == null)
                {
                    m_Events = new List<IEventEntry<TSender, TArgs>>(8);
                }

                m_Events.Add(entry);
                m_InvokeList = m_Events.ToArray();
                RequiresUISync |= entry.RequiresUISync;
            }
        }

        /// <summary>
        /// Removes an event delegate and its receiver from the list.
        /// </summary>
        /// <param name="handler">The event delegate to remove.</param>
        /// <remarks>
        /// <para>
        /// Once the receiver has been removed it will not receive any further events from the event
        /// source.
        /// </para>
        /// <para>
        /// To guard against memory leaks it is recommended that receivers unregister explicitly
        /// prior to releasing their last strong-reference to ensure that the event source does not
        /// remain alive beyond the required lifetime.
        /// </para>
        /// </remarks>
        public void Remove(Delegate handler)
        {
            Enforce.ArgumentNotNull(handler);

            lock (this)
            {
                if (m_Events != null)
                {
                    for (int i = 0; i < m_Events.Count; i++)
                    {
                        if (m_Events[i].Matches(handler))
                        {
                            m_Events.RemoveAt(i);
                            break;
                        }
                    }

                    m_InvokeList = m_Events.ToArray();
                }
            }
        }

        /// <summary>
        /// Removes all registered event handlers.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                m_Events = null;
                m_InvokeList = EMPTY_LIST;
            }
        }

        public void Raise(TSender sender, TArgs args)
        {
            Raise(SynchronizationPriority.Normal, sender, args);
        }

        /// <summary>
        /// Raises an event to all listeners registered to receive it.
        /// </summary>
        /// <param name="sender">The event source initiating the event.</param>
        /// <param name="args">The typed event arguments.</param>
        /// <remarks>
        /// If any listener throws an exception then the exception will be propagated
        /// immediately to the event source.
        /// </remarks>
        public void Raise(SynchronizationPriority priority, TSender sender, TArgs args)
        {
            IEventEntry<TSender, TArgs>[] invokeList = m_InvokeList;

            bool hasDeadEntries = false;
            for (int i = (invokeList.Length - 1); i >= 0; --i)
            {
                hasDeadEntries |= !invokeList[i].Invoke(priority, sender, args);
            }

            // Clean-up event listener table if any references have been garbage collected.
            if (hasDeadEntries)
            {
                RemoveDeadReferences();
            }
        }

        public void RaiseAsync(TSender sender, TArgs args)
        {
            RaiseAsync(SynchronizationPriority.Normal, sender, args);
        }

        /// <summary>
        /// Raises an event to all listeners asynchronously.
        /// </summary>
        /// <param name="sender">The event source initiating the event.</param>
        /// <param name="args">The typed event arguments.</param>
        /// <remarks>
        /// The method will return immediately with the listeners being called asynchronously.
        /// Overhead involved with spawning threads that can affect performance if raising events
        /// frequently, therefore this method is unsuitable for high frequency events.
        /// </remarks>
        public void RaiseAsync(SynchronizationPriority priority, TSender sender, TArgs args)
        {
            IEventEntry<TSender, TArgs>[] invokeList = m_InvokeList;

            bool hasDeadEntries = false;
            for (int i = invokeList.Length - 1; i >= 0; --i)
            {
                hasDeadEntries |= !invokeList[i].InvokeAsync(priority, sender, args);
            }

            // Clean-up event listener table if any references have been garbage collected.
            if (hasDeadEntries)
            {
                RemoveDeadReferences();
            }
        }

        /// <summary>
        /// Clean-up event listener table if any references have been garbage collected.
        /// </summary>
        private void RemoveDeadReferences()
        {
            lock (this)
            {
                if (m_Events != null)
                {
                    for (int i = (m_Events.Count - 1); i >= 0; --i)
                    {
                        if (!m_Events[i].IsAlive)
                        {
                            m_Events.RemoveAt(i);
                        }
                    }

                    m_InvokeList = m_Events.ToArray();
                }
            }
        }
    }
}
