namespace TORRILOR.IO
{
    using TORRILOR.Threading;
    using TORRILOR.Util.Patterns;
    using System;

    /// <summary>
    /// A block of memory reached through a raw pointer, guarded by a lock that is supplied from
    /// outside through InitializeLock.
    /// </summary>
    public interface IMemoryBlock : IInitializationRequired, IDisposableEx
    {
        /// <summary>
        /// The size of the memory block
        /// </summary>
        uint Size { get; }

        /// <summary>
        /// The pointer to the memory in the block.
        /// </summary>
        IntPtr Pointer { get; }

        /// <summary>
        /// Initialize the lock used for the memory block
        /// </summary>
        /// <param name="loc">The lock.</param>
        void InitializeLock(ILock loc);

        /// <summary>
        /// Acquire the lock to the memory block.
        /// </summary>
        bool Lock();

        /// <summary>
        /// Attempt to acquire a lock to the memory block in X millisconds.
        /// </summary>
        /// <param name="millisecondTimeout">The timeout in milliseconds.</param>
        /// <returns></returns>
        bool Lock(int millisecondTimeout);

        /// <summary>
        /// Unlock the memory
        /// </summary>
        void Unlock();
    }
}
