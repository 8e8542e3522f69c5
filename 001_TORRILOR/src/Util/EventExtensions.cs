using System;
using System.Diagnostics;
using System.Threading;
using TORRILOR.Threading;

namespace TORRILOR.Util
{
    /// <summary>
    /// Extension methods that raise handlers asynchronously.
    /// </summary>
    public static class EventExtensions
    {
        /// <summary>
        /// How long <see cref="RaiseAsync(WaitHandle, Delegate, object[])"/> waits for the handle
        /// before raising anyway: 30 seconds, the same wait EventHelper uses.
        /// </summary>
        private static readonly TimeSpan WAIT_TIMEOUT = TimeSpan.FromSeconds(EventHelper.DEFAULT_EVENT_TIMEOUT_SECS);

        /// <summary>
        /// Raises the event later without blocking the caller: posted to the UI thread when the
        /// UI context is set up, otherwise run on a pool thread (a handler that needs the UI
        /// still goes to its dispatcher). Does nothing when there are no handlers.
        /// </summary>
        public static void RaiseAsync(this EventHandler handler, object sender, EventArgs e)
        {
            Post(handler, sender, e);
        }

        /// <summary>
        /// Raises the handler once the wait handle is signalled (or the wait times out), without
        /// blocking the caller. A handle already signalled or closed raises at once, posted like
        /// <see cref="RaiseAsync(EventHandler, object, EventArgs)"/>. After a wait, a UIAction or
        /// a method marked UISynchronizationRequired runs on the UI thread, anything else on the
        /// pool thread that waited.
        /// </summary>
        /// <param name="waitFor">The handle to wait for, e.g. a request's Completed.</param>
        /// <param name="handler">The handler to raise.</param>
        /// <param name="args">The handler's arguments.</param>
        public static void RaiseAsync(this WaitHandle waitFor, Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            if (waitFor == null || waitFor.SafeWaitHandle.IsClosed || waitFor.WaitOne(0))
            {
                Post(handler, args);
                return;
            }

            ThreadPool.RegisterWaitForSingleObject(
                waitFor,
                delegate(object state, bool timedOut)
                {
                    if (timedOut)
                    {
                        Trace.TraceWarning("Timeout while waiting to raise " + handler.Method.Name);
                    }
                    Invoke(handler, args);
                },
                null,
                WAIT_TIMEOUT,
                true);
        }

        private static void Post(Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            if (UISynchronizationContext.IsInit)
            {
                UISynchronizationContext.RaiseAsync(handler, args);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(delegate { Invoke(handler, args); });
            }
        }

        private static void Invoke(Delegate handler, object[] args)
        {
            // An exception on a pool thread would end the process, so it stops here, and one
            // failing handler does not keep the others from running.
            foreach (Delegate single in handler.GetInvocationList())
            {
                try
                {
                    CallbackDispatcher.Invoke(single, args);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Raising " + single.Method.Name + " failed: " + ex);
                }
            }
        }
    }
}
