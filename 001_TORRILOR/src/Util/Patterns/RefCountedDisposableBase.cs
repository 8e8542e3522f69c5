using System.Threading;

namespace TORRILOR.Util.Patterns
{
    /// <summary>
    /// A disposable shared by several users. It starts with one reference; every <see cref="AddRef"/>
    /// adds one and every Dispose releases one. The object is really disposed when the last
    /// reference is released.
    /// </summary>
    public abstract class RefCountedDisposableBase : DisposableBase
    {
        private int m_RefCount = 1;

        /// <summary>
        /// The number of references still held.
        /// </summary>
        public int RefCount
        {
            get { return m_RefCount; }
        }

        /// <summary>
        /// Adds a reference, to be balanced by a call to Dispose.
        /// </summary>
        public void AddRef()
        {
            CheckNotDisposed();
            Interlocked.Increment(ref m_RefCount);
        }

        /// <summary>
        /// Releases one reference, and disposes the object when it was the last one.
        /// </summary>
        public override void Dispose()
        {
            if (Interlocked.Decrement(ref m_RefCount) == 0)
            {
                base.Dispose();
            }
        }
    }
}
