namespace TORRILOR.IO
{
    using System.Drawing;

    /// <summary>
    /// The header of a SWF file: version, frame size (in twips), frame rate and frame count.
    /// </summary>
    public sealed class SwfHeader
    {
        private readonly byte m_Version;
        private readonly Rectangle m_FrameSize;
        private readonly float m_FrameRate;
        private readonly int m_FrameCount;

        /// <summary>
        /// Reads the header from a reader at the start of the file's body.
        /// </summary>
        /// <param name="reader">The reader, just opened on the file.</param>
        public SwfHeader(SwfReader reader)
        {
            m_Version = reader.Version;

            // The frame size is a RECT: a 5-bit field width, then Xmin, Xmax, Ymin, Ymax.
            int bits = reader.ReadBits(5);
            int xMin = reader.ReadSignedBits(bits);
            int xMax = reader.ReadSignedBits(bits);
            int yMin = reader.ReadSignedBits(bits);
            int yMax = reader.ReadSignedBits(bits);
            m_FrameSize = new Rectangle(xMin, yMin, xMax - xMin, yMax - yMin);

            // The frame rate is 8.8 fixed point, its fraction byte first.
            int fraction = reader.ReadByte();
            m_FrameRate = reader.ReadByte() + fraction / 256f;
            m_FrameCount = reader.ReadUInt16();
        }

        /// <summary>
        /// The file's version.
        /// </summary>
        public byte Version
        {
            get { return m_Version; }
        }

        /// <summary>
        /// The stage rectangle, in twips.
        /// </summary>
        public Rectangle FrameSize
        {
            get { return m_FrameSize; }
        }

        /// <summary>
        /// Frames per second.
        /// </summary>
        public float FrameRate
        {
            get { return m_FrameRate; }
        }

        /// <summary>
        /// The number of frames.
        /// </summary>
        public int FrameCount
        {
            get { return m_FrameCount; }
        }
    }
}
