using System;
using System.Threading;

namespace TORRILOR.Util.Patterns
{
    /// <summary>
    /// Base for objects that release resources through <see cref="Dispose(bool)"/>. Dispose runs the
    /// teardown once; while it runs IsDisposing is true, afterwards IsDisposed. There is no finalizer,
    /// so Dispose(bool) is only ever called with disposing set to true.
    /// </summary>
    public abstract class DisposableBase : IDisposableEx
    {
        private const int STATE_ALIVE = 0;
        private const int STATE_DISPOSING = 1;
        private const int STATE_DISPOSED = 2;

        private int m_DisposeState;

        /// <summary>
        /// True once Dispose has finished.
        /// </summary>
        public bool IsDisposed
        {
            get { return m_DisposeState == STATE_DISPOSED; }
        }

        /// <summary>
        /// True while Dispose is running.
        /// </summary>
        public bool IsDisposing
        {
            get { return m_DisposeState == STATE_DISPOSING; }
        }

        /// <summary>
        /// True from the moment Dispose starts.
        /// </summary>
        public bool IsDisposingOrDisposed
        {
            get { return m_DisposeState != STATE_ALIVE; }
        }

        /// <summary>
        /// Runs <see cref="Dispose(bool)"/> the first time it is called; later calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (Interlocked.CompareExchange(ref m_DisposeState, STATE_DISPOSING, STATE_ALIVE) != STATE_ALIVE)
            {
                return;
            }

            try
            {
                Dispose(true);
            }
            finally
            {
                m_DisposeState = STATE_DISPOSED;
            }
        }

        /// <summary>
        /// Releases the resources of the object. Overrides call the base at the end.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Throws an <see cref="ObjectDisposedException"/> once the object is disposed.
        /// </summary>
        protected void CheckNotDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Disposes the referenced object, if any, and clears the reference. The reference is taken
        /// atomically, so two threads never dispose the same object through the same field.
        /// </summary>
        /// <typeparam name="T">Type of the reference.</typeparam>
        /// <param name="obj">The reference to dispose and clear.</param>
        public static void SafeDispose<T>(ref T obj) where T : class
        {
            IDisposable disposable = Interlocked.Exchange(ref obj, null) as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
