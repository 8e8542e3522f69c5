namespace TORRILOR.IO.Buffers
{
    using System;
    using System.IO;

    /// <summary>
    /// A growable in-memory stream for message data, with a reader over it. A buffer handed out
    /// by a BufferPool goes back to that pool when disposed.
    /// </summary>
    public class BitBuffer : MemoryStream
    {
        private readonly BufferPool m_Pool;
        private BinaryReader m_Reader;

        /// <summary>
        /// Creates an empty buffer with room for the given number of bytes.
        /// </summary>
        /// <param name="capacity">The initial capacity.</param>
        public BitBuffer(int capacity)
            : this(capacity, null)
        {
        }

        internal BitBuffer(int capacity, BufferPool pool)
            : base(capacity)
        {
            m_Pool = pool;
        }

        /// <summary>
        /// A reader over this buffer, reading from the current Position.
        /// </summary>
        public BinaryReader Reader
        {
            get
            {
                if (m_Reader == null)
                {
                    m_Reader = new BinaryReader(this);
                }
                return m_Reader;
            }
        }

        /// <summary>
        /// Copies count bytes of the source, from its current position, to this buffer at the
        /// current Position.
        /// </summary>
        /// <param name="source">The stream to read.</param>
        /// <param name="count">The number of bytes to copy.</param>
        /// <exception cref="EndOfStreamException">The source ends before count bytes.</exception>
        public void Write(Stream source, int count)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            byte[] chunk = new byte[Math.Min(Math.Max(count, 0), 81920)];
            while (count > 0)
            {
                int read = source.Read(chunk, 0, Math.Min(count, chunk.Length));
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                Write(chunk, 0, read);
                count -= read;
            }
        }

        /// <summary>
        /// Empties the buffer for its next use.
        /// </summary>
        internal void Reset()
        {
            SetLength(0);
            Position = 0;
        }

        /// <summary>
        /// Returns a pooled buffer to its pool; closes any other.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Pool != null && m_Pool.Return(this))
            {
                return;
            }
            base.Dispose(disposing);
        }
    }
}
