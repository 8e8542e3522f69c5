namespace TORRILOR.IO.Buffers
{
    /// <summary>
    /// Represents a buffer provider
    /// </summary>
    public interface IBufferPool
    {
        /// <summary>
        /// Returns a buffer from the pool.
        /// </summary>
        /// <param name="size">The minimum size of the buffer requested</param>
        /// <returns></returns>
        BitBuffer Create(int size);
    }
}
