using System;
using System.Windows.Threading;
using TORRILOR.Util;

namespace TORRILOR.Threading
{
    /// <summary>
    /// Invokes timer and wait-handle callbacks on the right thread: a callback that needs the UI
    /// (a <see cref="UIAction"/>, a method marked UISynchronizationRequired, or a method of a
    /// dispatcher-bound object) is run on the UI thread and waited for; any other callback runs
    /// on the calling thread.
    /// </summary>
    internal static class CallbackDispatcher
    {
        // Compared by name so the check holds whichever assembly part declares the attribute.
        private const string UI_SYNC_ATTRIBUTE_NAME = "UISynchronizationRequiredAttribute";

        /// <summary>
        /// True for UIAction handlers, dispatcher-bound targets and methods marked with
        /// UISynchronizationRequired.
        /// </summary>
        public static bool RequiresUISync(Delegate handler)
        {
            if (handler is UIAction || handler.Target is DispatcherObject)
            {
                return true;
            }
            foreach (object attribute in handler.Method.GetCustomAttributes(false))
            {
                if (attribute.GetType().Name == UI_SYNC_ATTRIBUTE_NAME)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the handler now, on the UI thread when it requires it, and returns once it has run.
        /// Without an initialized UI context a dispatcher-bound target is invoked through its own
        /// dispatcher, anything else on the calling thread.
        /// </summary>
        public static void Invoke(Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            if (!UISynchronizationContext.IsUIThread && RequiresUISync(handler))
            {
                if (UISynchronizationContext.IsInit)
                {
                    UISynchronizationContext.Raise(SynchronizationPriority.Normal, handler, args);
                    return;
                }

                DispatcherObject target = handler.Target as DispatcherObject;
                if (target != null && target.Dispatcher != null && !target.CheckAccess())
                {
                    target.Dispatcher.Invoke(handler, args);
                    return;
                }
            }

            handler.DynamicInvoke(args);
        }
    }
}
