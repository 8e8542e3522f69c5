namespace TORRILOR.IO.Buffers
{
    using System.Collections.Generic;

    /// <summary>
    /// Hands out BitBuffers and reuses the ones given back by Dispose, keeping at most a few idle
    /// buffers of moderate size.
    /// </summary>
    public class BufferPool : IBufferPool
    {
        private const int MAX_IDLE_BUFFERS = 32;
        private const int MAX_POOLED_CAPACITY = 64 * 1024;

        private readonly Stack<BitBuffer> m_Idle = new Stack<BitBuffer>();

        /// <summary>
        /// Returns an empty buffer with a capacity of at least size bytes.
        /// </summary>
        /// <param name="size">The minimum capacity.</param>
        public BitBuffer Create(int size)
        {
            lock (m_Idle)
            {
                if (m_Idle.Count > 0)
                {
                    BitBuffer buffer = m_Idle.Pop();
                    if (buffer.Capacity < size)
                    {
                        buffer.Capacity = size;
                    }
                    return buffer;
                }
            }
            return new BitBuffer(size, this);
        }

        /// <summary>
        /// Takes back a disposed buffer.
        /// </summary>
        /// <returns>False if the buffer is not kept and should be closed.</returns>
        internal bool Return(BitBuffer buffer)
        {
            if (buffer.Capacity > MAX_POOLED_CAPACITY)
            {
                return false;
            }

            lock (m_Idle)
            {
                if (m_Idle.Count >= MAX_IDLE_BUFFERS || m_Idle.Contains(buffer))
                {
                    return m_Idle.Contains(buffer);
                }
                buffer.Reset();
                m_Idle.Push(buffer);
                return true;
            }
        }
    }
}
