/*
 * Runs callbacks on the .NET thread pool as tasks grouped into named contexts, and counts the
 * tasks in flight. For each request the chosen context, or the default one, builds the task and
 * records it in its active list, then the manager queues the task's DoWork on the pool. When
 * DoWork finishes, it calls back into its context. The context drops the task and raises
 * TaskCompleted, which the manager handles by lowering its counter and logging any exception.
 * Delayed tasks first wait on a timeout or a wait handle.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Threading
{
    public class LockAquireTimeoutException : Exception
    {
        internal LockAquireTimeoutException(string msg) : base(msg) { }
    }

    public class TaskManager : BaseTORRILORService<TaskManager>, IThreadPool
    {
        private const string TRACE_CAT = "TaskManager";
        private const string SYNC_LOCK_NAME = "TaskManager";
        private const string DEFAULT_CONTEXT_NAME = "__Default";

        /// <summary>
        /// Counts tasks that were queued to the pool and not yet reported complete; it is changed
        /// only through Interlocked.
        /// </summary>
        private int m_ActiveTasks;
        private List<TaskContext> m_Contexts;
        private SyncLock m_Lock;

        private TaskContext m_DefaultContext;

        public TaskManager()
            : base(false)
        {
            m_ActiveTasks = 0;
            m_Contexts = new List<TaskContext>();
            m_Lock = new SyncLock(SYNC_LOCK_NAME);
            TaskContextImpl defaultContext = new TaskContextImpl(DEFAULT_CONTEXT_NAME, this);
            // The default context is wired to OnTaskComplete like any other context, so its tasks
            // also lower the active count.
            defaultContext.TaskCompleted += OnTaskComplete;
            m_DefaultContext = defaultContext;
            m_Contexts.Add(m_DefaultContext);
            // ThreadPool limits are process-wide, so this caps worker threads at 33 and
            // completion-port threads at 64 for all pool users.
            ThreadPool.SetMaxThreads(33, 64);
        }


        #region Properties

        public int ActiveTaskCount
        {
            get { return m_ActiveTasks; }
        }

        public TaskContext DefaultContext
        {
            get { return m_DefaultContext; }
        }

        #endregion

        #region Context Management

        /// <summary>
        /// Builds and registers a new context under the lock. With unique set, "_" and a GUID in
        /// "n" format (32 hex digits, no hyphens) are appended, so "Loader" becomes "Loader_" plus
        /// 32 hex digits. Without it, duplicate names are allowed, and FindContext returns
        /// whichever was registered first.
        /// </summary>
        public TaskContext CreateContext(string name, bool unique)
        {
            TaskContextImpl c = null;
            using (m_Lock.SafeEnter())
            {
                if (unique)
                {
                    name += "_" + Guid.NewGuid().ToString("n");
                }

                c = new TaskContextImpl(name, this);
                c.TaskCompleted += OnTaskComplete;
                m_Contexts.Add(c);
            }
            return c;
        }

        /// <summary>
        /// Searches under the lock, in creation order, for the first context whose name matches by
        /// StringUtil.MatchText, and returns null when none matches. The default context is named
        /// "__Default".
        /// </summary>
        public TaskContext FindContext(string name)
        {
            using (m_Lock.SafeEnter())
            {
                foreach (TaskContextImpl context in m_Contexts)
                {
                    if (StringUtil.MatchText(context.Name, name))
                    {
                        return context;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Task Management

        /// <summary>
        /// Carries a plain WaitCallback and its state through the single state argument of a task;
        /// it is boxed on the way in and unboxed in OnDefaultThreadPoolTask.
        /// </summary>
        private struct ThreadPoolWorkItem
        {
            public object State;
            public WaitCallback Callback;
        }

        /// <summary>
        /// Turns an IThreadPool call into an unnamed task in the default context. For a static
        /// method, whose Target is null, the manager itself becomes the owner, because TaskImpl
        /// asserts a non-null owner.
        /// </summary>
        public void QueueWorkItem(WaitCallback callback, Object state)
        {
            DebugUtil.AssertNotNull(callback);
            ThreadPoolWorkItem work = new ThreadPoolWorkItem { State = state, Callback = callback };

            object owner = (callback.Target == null ? this : callback.Target);
            CreateTask(owner, string.Empty, OnDefaultThreadPoolTask, work, null);
        }

        private void OnDefaultThreadPoolTask(Task task, object state)
        {
            ThreadPoolWorkItem work = (ThreadPoolWorkItem)state;
            work.Callback(work.State);
        }

        public Task CreateTask(object owner, string name, TaskCallback callback)
        {
            return CreateTask(owner, name, callback, null, null);
        }

        /// <summary>
        /// The context creates and records the task first, and only then is DoWork queued. The
        /// active count rises only when QueueUserWorkItem reports success. The context must be a
        /// TaskContextImpl, since the as-cast is dereferenced at once.
        /// </summary>
        public Task CreateTask(object owner, string name, TaskCallback callback, object state, TaskContext context = null)
        {
            CheckNotDisposed();
            DebugUtil.AssertNotNull(callback);

            if(context == null)
            {
                context = m_DefaultContext;
            }

            DebugUtil.AssertType<TaskContextImpl>(context);
            Task task = (context as TaskContextImpl).Create(owner, name, callback, state);
            DebugUtil.AssertType<TaskImpl>(task);

            if (ThreadPool.QueueUserWorkItem((task as TaskImpl).DoWork))
            {
                Interlocked.Increment(ref m_ActiveTasks);
            }

            return task;
        }

        /// <summary>
        /// Follows the same flow as CreateTask, but the wait of a DelaidTask runs on the pool
        /// thread, so each pending delay holds a pool thread for up to the timeout.
        /// </summary>
        public Task CreateDelaidTask(object owner, string name, TaskCallback callback, TimeSpan timeout, WaitHandle waitFor, TORRILOR.Threading.TaskTimeoutBehavior behavior, object state, TaskContext context)
        {
            CheckNotDisposed();
            DebugUtil.AssertNotNull(callback);

            if (context == null)
            {
                context = m_DefaultContext;
            }

            DebugUtil.AssertType<TaskContextImpl>(context);
            Task task = (context as TaskContextImpl).CreateDelaid(owner, name, callback, state, timeout, waitFor, behavior);
            DebugUtil.AssertType<TaskImpl>(task);

            if (ThreadPool.QueueUserWorkItem((task as TaskImpl).DoWork))
            {
                Interlocked.Increment(ref m_ActiveTasks);
            }

            return task;
        }

        /// <summary>
        /// Reached through a context's TaskCompleted event after the task has left that context's
        /// list. Once the manager is disposed, the count is no longer lowered. A failed task is
        /// logged here and also by DoWork.
        /// </summary>
        private void OnTaskComplete(Task task, object state)
        {
            if (IsDisposed)
            {
                return;
            }

            Interlocked.Decrement(ref m_ActiveTasks);
            if (task.HasException)
            {
                Log.Error(task.Exception, "Notify Completed Task - " + task.Name, TRACE_CAT);
            }
        }

        #region Task Implementation

        /// <summary>
        /// One unit of work, also exposed as an IAsyncResult. AsyncWaitHandle is a manual-reset
        /// event that stays signaled once the task finishes.
        /// </summary>
        private class TaskImpl : Task, IAsyncResult
        {
            #region Instance Variables

            private object m_Owner;
            private string m_Name;
            private object m_State;
            private TaskContext m_Context;

            private TaskCallback m_WorkCallback;
            private TaskCallback m_CompleteCallback;

            private ManualResetEvent m_WaitHandle;

            /// <summary>
            /// Volatile because the pool thread writes these flags and other threads read them
            /// without a lock.
            /// </summary>
            private volatile bool m_bCanceled;
            private volatile bool m_bComplete;
            private volatile bool m_bBusy;

            private bool m_bHasException;
            private Exception m_exException;

            #endregion

            #region Constructors

             internal TaskImpl(object owner, string name, TaskCallback callback, object state, TaskContext context, TaskCallback onComplete)
            {
                DebugUtil.AssertNotNull(owner);
                DebugUtil.AssertNotNull(callback);
                DebugUtil.AssertNotNull(context);

                m_Owner = owner;
                m_Name = name;
                m_State = state;
                m_Context = context;

                m_WorkCallback = callback;
                m_CompleteCallback = onComplete;

                m_bCanceled = false;
                m_bComplete = false;
                m_bHasException = false;
                m_bBusy = false;

                m_WaitHandle = new ManualResetEvent(false);
            }

            #endregion

            #region Async Operator Members

            public object AsyncState
            {
                get { return m_State; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get { return m_WaitHandle; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return m_bComplete; }
            }
            #endregion

            #region Properties

            public string Name
            {
                get { return m_Name; }
            }

            // Context/Parent
            public TaskContext Context
            {
                get { return m_Context; }
            }

            // User defined state information
            public object State
            {
                get { return m_State; }
            }

            public bool IsCanceled
            {
                get { return m_bCanceled; }
            }

            public bool IsBusy
            {
                get { return m_bBusy; }
            }

            public bool HasException
            {
                get { return m_bHasException; }
            }

            public Exception Exception
            {
                get { return m_exException; }
            }

            public object Owner
            {
                get { return m_Owner; }
            }


            #endregion

            #region Control

            /// <summary>
            /// Only sets a flag. DoWork checks it once, before CanStart, so cancelling later stops
            /// neither a delay wait nor a running callback.
            /// </summary>
            public virtual void Cancel()
            {
                m_bCanceled = true;
            }

            /// <summary>
            /// Subclasses override this to delay or veto the start. Returning false skips the
            /// callback, but the task still completes normally.
            /// </summary>
            protected virtual bool CanStart()
            {
                return true;
            }

            #endregion

            #region Internal

            /// <summary>
            /// Whatever happens, the finally block clears Busy, marks the task complete, runs the
            /// completion callback and then sets the wait handle. So a cancelled or vetoed task
            /// still completes with HasException false. A waiter on AsyncWaitHandle finds the task
            /// already gone from its context's list.
            /// </summary>
            internal void DoWork(Object state)
            {
                DebugUtil.Assert(!m_bBusy, "Task is already 'Busy'");
                try
                {
                    if (!m_bCanceled)
                    {
                        if (!CanStart())
                        {
                            return;
                        }
                        m_bBusy = true;
                        m_WorkCallback(this, m_State);
                    }
                }
                catch (Exception ex)
                {
                    // Stored and logged, not rethrown, so the completion steps still run.
                    m_exException = ex;
                    m_bHasException = true;
                    Log.Error(ex, "Task Exception - " + Name, null);
                }
                finally
                {
                    m_bBusy = false;
                    m_bComplete = true;
                    try
                    {
                        if (m_CompleteCallback != null)
                        {
                            m_CompleteCallback.Invoke(this, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This exception replaces any stored work exception, and it is rethrown
                        // only after the inner finally has set the wait handle.
                        m_exException = ex;
                        m_bHasException = true;
                        Log.Error(ex, "Task Complete Callback Exception - " + Name, null);
                        throw;
                    }
                    finally
                    {
                        m_WaitHandle.Set();
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Task Implementation which allows task execution to be delayed

        private class DelaidTask : TaskImpl
        {
            TaskTimeoutBehavior _behavior;
            TimeSpan _timeout;
            WaitHandle _waitFor;

            public DelaidTask(TimeSpan timeout, WaitHandle waitFor, TaskTimeoutBehavior behavior, object owner, string name, TaskCallback callback, object state, TaskContext context, TaskCallback onComplete)
                : base(owner, name, callback, state, context, onComplete)
            {
                _timeout = timeout;
                _waitFor = waitFor;
                _behavior = behavior;
            }

            /// <summary>
            /// With no handle, it sleeps the full timeout and then runs. With a handle, it runs as
            /// soon as the handle is signaled within the timeout; otherwise it runs only if the
            /// behavior is Execute. Example: with a 5 second timeout on a handle that is never
            /// signaled, it returns after 5 seconds. Under any other behavior the callback is then
            /// skipped, though the task still completes.
            /// </summary>
            protected override bool CanStart()
            {
                if (_waitFor == null)
                {
                    ThreadUtil.NormalSleep(_timeout);
                    return true;
                }

                if (_waitFor.WaitOne(_timeout))
                {
                    return true;
                }

                return (_behavior == TaskTimeoutBehavior.Execute);
            }
        }
        #endregion

        #region Task Context Implementation

        /// <summary>
        /// Keeps the tasks it created that have not completed yet. Each of them gets m_OnComplete
        /// as its completion callback, which links the task back to this context.
        /// </summary>
        public class TaskContextImpl : TaskContext
        {
            private const string SYNC_LOCK_NAME = " TaskContext";

            private string m_Name;
            private TaskManager m_Manager;

            private List<Task> m_ActiveTasks;
            /// <summary>
            /// Holds a copy of the list count, updated under the lock, so ActiveTaskCount can be
            /// read without taking the lock.
            /// </summary>
            private int m_ActiveCount;

            private SyncLock m_Lock;

            public event TaskCallback TaskCompleted;

            private TaskCallback m_OnComplete;

            public TaskContextImpl(string name, TaskManager manager)
            {
                DebugUtil.AssertNotNull(manager);
                m_Name = name;
                m_Manager = manager;
                m_Lock = new SyncLock(name + SYNC_LOCK_NAME);
                m_ActiveTasks = new List<Task>();
                m_ActiveCount = 0;
                m_OnComplete = new TaskCallback(OnTaskComplete);
            }

            #region Properties

            public string Name
            {
                get { return m_Name; }
            }

            public TaskManager Manager
            {
                get { return m_Manager; }
            }

            public int ActiveTaskCount
            {
                get { return m_ActiveCount; }
            }

            #endregion

            #region Task Management
            /// <summary>
            /// The list shrinks as tasks complete, so an index read earlier may point at another
            /// task or be out of range.
            /// </summary>
            public Task GetAt(int index)
            {
                using (m_Lock.SafeEnter())
                {
                    return m_ActiveTasks[index];
                }
            }

            /// <summary>
            /// Returns the first active task whose name is equal under an ordinal, case-insensitive
            /// comparison, or null, including once that task has completed.
            /// </summary>
            public Task Find(string name)
            {
                using (m_Lock.SafeEnter())
                {
                    foreach (Task t in m_ActiveTasks)
                    {
                        if(StringComparer.OrdinalIgnoreCase.Compare(t.Name, name) == 0)
                        {
                            return t;
                        }
                    }

                    return null;
                }
            }
            #endregion

            #region CreateTask

            public Task Create(object owner, string name, TaskCallback callback, object state)
            {
                DebugUtil.AssertNotNull(callback);

                Task t = new TaskImpl(owner, name, callback, state, this, m_OnComplete);
                using (m_Lock.SafeEnter())
                {
                    m_ActiveTasks.Add(t);
                    m_ActiveCount = m_ActiveTasks.Count;
                }
                return t;
            }

            public Task CreateDelaid(object owner, string name, TaskCallback callback, object state,
                                            TimeSpan timeout, WaitHandle waitFor, TORRILOR.Threading.TaskTimeoutBehavior behavior)
            {
                DebugUtil.AssertNotNull(callback);

                Task t = new DelaidTask(timeout, waitFor, behavior, owner, name, callback, state, this, m_OnComplete);
                using (m_Lock.SafeEnter())
                {
                    m_ActiveTasks.Add(t);
                    m_ActiveCount = m_ActiveTasks.Count;
                }

                return t;
            }

            /// <summary>
            /// Called from DoWork's finally block on the pool thread. The task is removed under the
            /// lock, but the event is raised after the lock is released, so handlers do not run
            /// while this lock is held.
            /// </summary>
            private void OnTaskComplete(Task task, object state)
            {
                DebugUtil.AssertNotNull(task);

                using (m_Lock.SafeEnter())
                {
                    m_ActiveTasks.Remove(task);
                    m_ActiveCount = m_ActiveTasks.Count;
                }

                if (TaskCompleted != null)
                {
                    TaskCompleted(task, null);
                }
            }
            #endregion
        }
        #endregion

        #endregion

    }
}
