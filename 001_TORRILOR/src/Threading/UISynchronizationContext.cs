/*
 * Routes delegate and reflection calls to a single UI thread for the whole process, using static
 * state set by Init. If Init is given a priority-aware context, calls go through it with their
 * priority. Otherwise they fall back to a standard SynchronizationContext, which ignores priority.
 * The Raise methods use Send and block until the call has run, while the RaiseAsync methods use
 * Post and return at once. Init must run before any Raise, since the fallback context is null
 * until then.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using TORRILOR.Service;

namespace TORRILOR.Threading
{
	/// <summary>
    /// This class provides a locking mechanism with a ui thread. This class is only used once per process
    /// as the threads are global. It is loosely based on an asynchronous execution pattern.
    /// </summary>
    public static class UISynchronizationContext
    {
        private static ISynchronizationContextWithPriority gContext;
        private static SynchronizationContext gStandardContext;
        private static Int32 gThreadID;
        private static ICheckAccessHelper m_AccessCheck;

        /// <summary>
        /// With a null context, the fallback is AsyncOperationManager.SynchronizationContext as
        /// seen from the calling thread, and IsInit stays false. Setting Context records the
        /// caller's thread ID, so each Init call moves IsUIThread to its caller.
        /// </summary>
        public static void Init(ICheckAccessHelper helper, ISynchronizationContextWithPriority context)
        {
            if (context == null)
            {
                gStandardContext = AsyncOperationManager.SynchronizationContext;
            }
            else
            {
                gStandardContext = context as SynchronizationContext;
            }

            Context = context;
            m_AccessCheck = helper;
        }

        public static bool IsInit
        {
            get { return gContext != null; }
        }

        // Will be true for the (first) thread that calls Init.
        public static Boolean IsUIThread
        {
            get { return gThreadID == Thread.CurrentThread.ManagedThreadId; }
        }

        /// <summary>
        /// Will return true if the target can be modified from this thread.
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static Boolean CheckAccess(Object target)
        {
            // Returns false when Init was given no helper.
            return m_AccessCheck != null ? m_AccessCheck.CheckAccess(target) : false;
        }

        public static ISynchronizationContextWithPriority Context
        {
            get { return gContext; }
            private set
            {
                gContext = value;
                gThreadID = Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// Returns silently on a null handler. DynamicInvoke wraps any exception the handler throws
        /// in a TargetInvocationException.
        /// </summary>
        public static void Raise(SynchronizationPriority priority, Delegate handler, params Object[] args )
        {
            if (handler == null)
            {
                return;
            }

            if (Context != null)
            {
                Context.Send(priority, delegate
                {
                    handler.DynamicInvoke(args);
                }, null);
            }
            else
            {
                gStandardContext.Send(delegate { handler.DynamicInvoke(args); }, null);
            }
        }

        /// <summary>
        /// Unlike the delegate overloads, this one does not check its arguments for null.
        /// MethodInfo.Invoke also wraps the method's exceptions in a TargetInvocationException.
        /// </summary>
        public static void Raise(SynchronizationPriority priority, Object target, MethodInfo method, params Object[] args)
        {
            if (Context != null)
            {
                Context.Send(priority, delegate
                {
                    method.Invoke(target, args);
                }, null);
            }
            else
            {
                gStandardContext.Send(delegate { method.Invoke(target, args); }, null);
            }
        }

        /// <summary>
        /// Posts at Normal priority and returns before the handler runs; a null handler is ignored.
        /// </summary>
        public static void RaiseAsync(Delegate handler, params Object[] args)
        {
            if (handler == null)
            {
                return;
            }

            if (Context != null)
            {
                Context.Post(SynchronizationPriority.Normal, delegate
                {
                    handler.DynamicInvoke(args);
                }, null);
            }
            else
            {
                gStandardContext.Post(delegate { handler.DynamicInvoke(args); }, null);
            }
        }

        public static void RaiseAsync(SynchronizationPriority priority, Delegate handler, params Object[] args)
        {
            if (handler == null)
            {
                return;
            }

            if (Context != null)
            {
                Context.Post(priority, delegate
                {
                    handler.DynamicInvoke(args);
                }, null);
            }
            else
            {
                gStandardContext.Post(delegate { handler.DynamicInvoke(args); }, null);
            }
        }

        /// <summary>
        /// Posting does not wait, so exceptions from the method surface on the thread that runs the
        /// posted callback, not in this caller.
        /// </summary>
        public static void RaiseAsync(SynchronizationPriority priority, Object target, MethodInfo method, params Object[] args)
        {
            if (Context != null)
            {
                Context.Post(priority, delegate
                {
                    method.Invoke(target, args);
                }, null);
            }
            else
            {
                gStandardContext.Post(delegate { method.Invoke(target, args); }, null);
            }
        }

        /// <summary>
        /// Maps High to Send, the highest dispatcher priority, and Background to Background. Every
        /// other value, including Normal, becomes DataBind.
        /// </summary>
        public static DispatcherPriority ToDispatcherPriority(SynchronizationPriority priority)
        {
            switch (priority)
            {
                case SynchronizationPriority.Background:
                    return DispatcherPriority.Background;
                case SynchronizationPriority.High:
                    return DispatcherPriority.Send;
                default:
                    return DispatcherPriority.DataBind;
            }
        }
    }
}
