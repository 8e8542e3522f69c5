using System;

namespace TORRILOR.Util.Patterns
{
    /// <summary>
    /// A disposable that must be initialized before it is used. Subclasses with their own
    /// initialization methods set <see cref="IsInitialized"/> themselves.
    /// </summary>
    public abstract class InitializeBase : DisposableBase, IInitializationRequired
    {
        private volatile bool m_bInitialized;

        /// <summary>
        /// True once the object has been initialized.
        /// </summary>
        public bool IsInitialized
        {
            get { return m_bInitialized; }
            protected set { m_bInitialized = value; }
        }

        /// <summary>
        /// Marks the object initialized. Overrides call the base.
        /// </summary>
        public virtual void Initialize()
        {
            CheckNotDisposed();
            IsInitialized = true;
        }

        /// <summary>
        /// Throws an <see cref="InvalidOperationException"/> while the object is not initialized.
        /// </summary>
        protected void CheckIsInitialized()
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException(GetType().Name + " is not initialized.");
            }
        }
    }
}
