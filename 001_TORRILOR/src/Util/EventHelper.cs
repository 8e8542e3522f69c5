using System.Reflection;
using TORRILOR.Service;
using TORRILOR.Threading;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace TORRILOR.Util
{
    /// <summary>
    /// Use this attribute to indicate to the
    /// <see cref="EventHelper.Raise"/> method that the
    /// event being raised reqires UI synchronization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class UISynchronizationRequiredAttribute : Attribute
    {
        public UISynchronizationRequiredAttribute()
        {
        }
    }

    /// <summary>
    /// Helper methods for the raising of events.
    /// </summary>
    public static class EventHelper
    {
        /// <summary>
        /// Represents an event with no arguments.
        /// </summary>
        public static readonly object[] EmptyArgs0 = new object[0];
        
        /// <summary>
        /// Represents an event with a single null argument.
        /// </summary>
        public static readonly object[] EmptyArgs1 = new object[1];
        
        /// <summary>
        /// Represents an event with tw null arguments.
        /// </summary>
        public static readonly object[] EmptyArgs2 = new object[2];

        /// <summary>
        /// Holds a pending raise: the handler, its arguments and either a wait handle or a delay,
        /// plus whether to run on the UI thread.
        /// </summary>
        private class Event
        {
            public Delegate Handler { get; set; }
            public object[] Args { get; set; }
            public WaitHandle Handle { get; set; }
            public int WaitTimeout { get; set; }
            public bool MarshalToUIThread { get; set; }
            public TimeSpan Delay { get; set; }

            public Event(Delegate handler, object[] args)
                : this(handler, args, null, false)
            {
            }

            /// <summary>
            /// The wait timeout defaults to 25000 ms here; RaiseAsync overwrites it from its own
            /// timeout argument.
            /// </summary>
            public Event(Delegate handler, object[] args, WaitHandle handle, bool marshalToUIThread)
            {
                Handler = handler;
                Args = args;
                Handle = handle;
                WaitTimeout = 25000;
                MarshalToUIThread = marshalToUIThread;
            }

            public Event(Delegate handler, object[] args, TimeSpan delay, bool marshalToUIThread)
            {
                Handler = handler;
                Args = args;
                Delay = delay;
                WaitTimeout = 25000;
                MarshalToUIThread = marshalToUIThread;
            }

            /// <summary>
            /// The state argument is expected to be this same Event, passed as the task state.
            /// </summary>
            public void OnCompleteRaise(object state)
            {
                var evt = (Event)state;
                if (MarshalToUIThread)
                    UISynchronizationContext.Raise(SynchronizationPriority.Normal, evt.Handler, evt.Args);
                else
                    Raise(evt.Handler, evt.Args);
            }

            public void OnCompleteRaise(Task task, object state)
            {
                var evt = (Event)state;
                if (MarshalToUIThread)
                    UISynchronizationContext.Raise(SynchronizationPriority.Normal, evt.Handler, evt.Args);
                else
                    Raise(evt.Handler, evt.Args);
            }

            /// <summary>
            /// Blocks the task thread until the handle is signalled or the timeout passes, then
            /// raises the handler either way; a timeout is only logged.
            /// </summary>
            public void OnWaitForHandleRaise(Task task, object state)
            {
                var evt = (Event)state;
                // A closed handle cannot be waited on, so the wait is skipped and the handler
                // raised at once.
                if (!evt.Handle.SafeWaitHandle.IsClosed &&
                    !SyncUtil.WaitOne(evt.Handle, evt.WaitTimeout, false))
                {
                    Log.Warning("Timeout has occured while waiting for task to complete: " + task.Name);
                }
                if (MarshalToUIThread)
                    UISynchronizationContext.Raise(SynchronizationPriority.Normal, evt.Handler, evt.Args);
                else
                    Raise(evt.Handler, evt.Args);
            }

            /// <summary>
            /// Sleeps on the task thread for the delay, then raises; Delay is truncated to whole
            /// milliseconds.
            /// </summary>
            public void OnDelayHandleRaise(Task task, object state)
            {
                var evt = (Event)state;

                ThreadUtil.NormalSleep((int)Delay.TotalMilliseconds);

                if (MarshalToUIThread)
                    UISynchronizationContext.Raise(SynchronizationPriority.Normal, evt.Handler, evt.Args);
                else
                    Raise(evt.Handler, evt.Args);
            }
        }

        private const string CONTEXT_NAME = "EventHelper";
        /// <summary>
        /// Default event timeout in seconds; callers pass it to TimeSpan.FromSeconds.
        /// </summary>
        public const int DEFAULT_EVENT_TIMEOUT_SECS = 30;

        /// <summary>
        /// Shared by all async raises and created lazily on first use; creation is not locked.
        /// </summary>
        private static TaskContext m_TaskContext;

        /// <summary>
        /// Raises an event handler with given args and using one of the following strategies:
        /// <para>
        ///     1. If the event is raised on the UI thread, the handler is invoked immediatelly.
        /// </para>
        /// <para>
        ///     2. If the handler marked with <see cref="UISynchronizationRequiredAttribute"/> or
        ///     the event is raised from a non-UI thread and the event handler is a kind of
        ///     <see cref="DependencyObject"/> or <see cref="DispatcherObject"/> marshall the event
        ///     to the UI thread and invoked from it.
        /// </para>
        /// <para>
        ///     3. If the event is raised on a non-UI thread and it does not require UI synchronization,
        ///     invoke the event handler directly.
        /// </para>
        /// </summary>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event arguments to pass to the handler.</param>
        public static void Raise(Delegate handler, params object[] args)
        {
            Raise(SynchronizationPriority.Normal, handler, args);
        }

        /// <summary>
        /// Raises an event handler with given args and using one of the following strategies:
        /// <para>
        ///     1. If the event is raised on the UI thread, the handler is invoked immediatelly.
        /// </para>
        /// <para>
        ///     2. If the handler marked with <see cref="UISynchronizationRequiredAttribute"/> or
        ///     the event is raised from a non-UI thread and the event handler is a kind of
        ///     <see cref="DependencyObject"/> or <see cref="DispatcherObject"/> marshall the event
        ///     to the UI thread and invoked from it.
        /// </para>
        /// <para>
        ///     3. If the event is raised on a non-UI thread and it does not require UI synchronization,
        ///     invoke the event handler directly.
        /// </para>
        /// </summary>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event arguments to pass to the handler.</param>
        /// <param name="prioity">Synchronization priority.</param>
        public static void Raise(SynchronizationPriority prioity, Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            // Each subscriber is handled separately so UI-bound and free-threaded handlers in one
            // delegate can go different ways.
            foreach (var eventHandler in handler.GetInvocationList())
            {
                var isUIThread = UISynchronizationContext.IsUIThread;
                var hasUIAccess = UISynchronizationContext.CheckAccess(eventHandler.Target);
                // On the UI thread every handler runs at once, whatever it requires.
                if (isUIThread)
                {
                    eventHandler.DynamicInvoke(args);
                }
                else if (hasUIAccess && !RequiresUISync(eventHandler))
                {
                    eventHandler.DynamicInvoke(args);
                }
                else
                {
                    // Everything else is marshalled to the UI thread with the given priority.
                    UISynchronizationContext.Raise(prioity, eventHandler, args);
                }
            }
        }

        /// <summary>
        /// Similar to <see cref="Raise"/> method except the event is marshalled to the
        /// UI thread if it required UI synchronization for dispatching.
        /// <para>
        /// NOTE: The event is fired asynchronously.
        /// </para>
        /// </summary>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event arguments to pass to the handler.</param>
        public static void RaiseAsync(Delegate handler, params object[] args)
        {
            RaiseAsync(SynchronizationPriority.Normal, null, TimeSpan.FromSeconds(DEFAULT_EVENT_TIMEOUT_SECS), handler, args);
        }

        /// <summary>
        /// Similar to <see cref="Raise"/> method except the event is marshalled to the
        /// UI thread if it required UI synchronization for dispatching.
        /// <para>
        /// NOTE: The event is fired asynchronously.
        /// </para>
        /// </summary>
        /// <param name="prioity">Synchronization priority.</param>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event arguments to pass to the handler.</param>
        public static void RaiseAsync(SynchronizationPriority prioity, Delegate handler, params object[] args)
        {
            RaiseAsync(prioity, null, TimeSpan.FromSeconds(DEFAULT_EVENT_TIMEOUT_SECS), handler, args);
        }

        /// <summary>
        /// Variation of <see cref="RaiseAsync"/> method. In addition
        /// to an event handler, this method also takes a
        /// wait handle that will be used to synchronize a callback that follows the
        /// execution of the event handler.
        /// </summary>
        /// <param name="waitFor">Wait handle.</param>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event args to pass when raising the handler.</param>
        public static void RaiseAsync(WaitHandle waitFor, Delegate handler, params object[] args)
        {
            RaiseAsync(SynchronizationPriority.Normal, waitFor, TimeSpan.FromSeconds(DEFAULT_EVENT_TIMEOUT_SECS), handler, args);
        }

        /// <summary>
        /// Variation of <see cref="RaiseAsync"/> method. In addition
        /// to an event handler, this method also takes a
        /// wait handle that will be used to synchronize a callback that follows the
        /// execution of the event handler.
        /// </summary>
        /// <param name="priority">Synchronization priority.</param>
        /// <param name="waitFor">Wait handle.</param>
        /// <param name="timeout">Time to wait for the wait handle.</param>
        /// <param name="handler">Event handler to raise.</param>
        /// <param name="args">Event args to pass when raising the handler.</param>
        public static void RaiseAsync(SynchronizationPriority priority, WaitHandle waitFor, TimeSpan timeout, Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            var taskMan = ServiceLocator.Get<TaskManager>();

            if (m_TaskContext == null && taskMan != null)
                m_TaskContext = taskMan.CreateContext(CONTEXT_NAME, false);

            // With no handle, a closed handle, or one signalled within 10 ms, the event is posted
            // to the UI context straight away, whatever the handler type.
            if (waitFor == null ||
                waitFor.SafeWaitHandle.IsClosed ||
                SyncUtil.WaitOne(waitFor, 10, false))
            {
                UISynchronizationContext.RaiseAsync(priority, handler, args);
                return;
            }

            // Otherwise a task waits for the handle so the caller's thread is not blocked.
            if (taskMan != null)
            {
                if (m_TaskContext == null)
                    m_TaskContext = taskMan.CreateContext(CONTEXT_NAME, false);

                // Only UIAction handlers or methods marked with the attribute go to the UI thread;
                // unlike RequiresUISync, the target type is not checked here.
                var marshalToUIThread =
                    handler is UIAction ||
                    handler.Method.GetCustomAttributes(typeof(UISynchronizationRequiredAttribute), false).Length > 0;

                var context = new Event(handler, args, waitFor, marshalToUIThread);

                // TimeSpan.MaxValue means wait forever.
                if (timeout == TimeSpan.MaxValue)
                {
                    context.WaitTimeout = Timeout.Infinite;
                }
                else
                {
                    // Capped at int.MaxValue ms, about 24.8 days, because the wait takes an int.
                    context.WaitTimeout = (int) Math.Min(int.MaxValue, timeout.TotalMilliseconds);
                }

                taskMan.CreateTask(
                    m_TaskContext,
                    "Event " + handler.ToString(),
                    context.OnWaitForHandleRaise,
                    context,
                    m_TaskContext);
            }
            else
            {
                DebugUtil.Assert(false, "TODO");
            }
        }

        /// <summary>
        /// Similar to <see cref="RaiseAsync"/> method, except this method allows
        /// specifying the delay time. The event is fired asynchronously after
        /// given time has passed.
        /// </summary>
        public static void DelayedRaiseAsync(Delegate handler, bool marshalToUIThread, TimeSpan delay, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            // Without a task manager the event is dropped without notice.
            var taskMan = ServiceLocator.Get<TaskManager>();
            if (taskMan == null)
                return;
            
            if (m_TaskContext == null)
                m_TaskContext = taskMan.CreateContext(CONTEXT_NAME, false);

            // Unlike RaiseAsync, the caller decides UI marshalling here instead of it being
            // derived from the handler.
            var context = new Event(handler, args, delay, marshalToUIThread);

            taskMan.CreateTask(
                m_TaskContext,
                "Event " + handler.ToString(),
                context.OnDelayHandleRaise,
                context,
                m_TaskContext);
        }

        /// <summary>
        /// True for UIAction handlers, targets bound to a dispatcher, or methods marked with
        /// UISynchronizationRequiredAttribute.
        /// </summary>
        public static bool RequiresUISync(Delegate eventHandler)
        {
            return
                eventHandler is UIAction ||
                eventHandler.Target is DependencyObject ||
                eventHandler.Target is DispatcherObject ||
                Attribute.GetCustomAttribute(
                    eventHandler.Method, typeof(UISynchronizationRequiredAttribute), false) != null;
        }
    }
}
