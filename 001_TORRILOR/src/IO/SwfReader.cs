namespace TORRILOR.IO
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    /// <summary>
    /// Reads an Adobe Flash (.swf) file: the signature, version and length as stored, then the
    /// rest of the file, inflated when it is compressed ("CWS"), as little-endian values and bit
    /// fields.
    /// </summary>
    public sealed class SwfReader
    {
        /// <summary>
        /// Twips per pixel: SWF sizes are given in twentieths of a pixel.
        /// </summary>
        private const int TWIPS_PER_PIXEL = 20;

        private readonly string m_Signature;
        private readonly byte m_Version;
        private readonly uint m_FileLength;
        private readonly Stream m_Body;
        private int m_BitBuffer;
        private int m_BitsLeft;

        /// <summary>
        /// Reads the first eight bytes of the file and opens the rest of it.
        /// </summary>
        /// <param name="source">The file, positioned at its start.</param>
        /// <exception cref="InvalidDataException">The data is not an uncompressed or zlib-compressed SWF file.</exception>
        public SwfReader(Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            byte[] head = new byte[8];
            if (StreamReadFully(source, head) < head.Length)
            {
                throw new InvalidDataException("SWF header cut short");
            }
            m_Signature = Encoding.ASCII.GetString(head, 0, 3);
            m_Version = head[3];
            m_FileLength = BitConverter.ToUInt32(head, 4);
            if (m_Signature == "FWS")
            {
                m_Body = source;
            }
            else if (m_Signature == "CWS")
            {
                // A zlib stream: a two-byte header, then deflate data.
                source.ReadByte();
                source.ReadByte();
                m_Body = new DeflateStream(source, CompressionMode.Decompress, true);
            }
            else
            {
                throw new InvalidDataException("Not a SWF file");
            }
        }

        /// <summary>
        /// The version byte of the file.
        /// </summary>
        public byte Version
        {
            get { return m_Version; }
        }

        /// <summary>
        /// The length of the whole file, uncompressed, as its header gives it.
        /// </summary>
        public uint FileLength
        {
            get { return m_FileLength; }
        }

        /// <summary>
        /// Converts twips to whole pixels, rounding to the nearest.
        /// </summary>
        /// <param name="twips">A length in twips.</param>
        /// <returns>The length in pixels.</returns>
        public static int TwipsToPixels(int twips)
        {
            return (int)Math.Round((double)twips / TWIPS_PER_PIXEL, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Reads one byte, dropping any bits left of a bit field.
        /// </summary>
        /// <returns>The byte.</returns>
        public byte ReadByte()
        {
            AlignToByte();
            int value = m_Body.ReadByte();
            if (value < 0)
            {
                throw new EndOfStreamException("SWF data cut short");
            }
            return (byte)value;
        }

        /// <summary>
        /// Reads a little-endian unsigned 16-bit value.
        /// </summary>
        /// <returns>The value.</returns>
        public ushort ReadUInt16()
        {
            int low = ReadByte();
            return (ushort)(low | (ReadByte() << 8));
        }

        /// <summary>
        /// Reads an unsigned bit field, most significant bit first.
        /// </summary>
        /// <param name="count">The number of bits, 0 to 31.</param>
        /// <returns>The value.</returns>
        public int ReadBits(int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                if (m_BitsLeft == 0)
                {
                    m_BitBuffer = ReadByte();
                    m_BitsLeft = 8;
                }
                m_BitsLeft--;
                value = (value << 1) | ((m_BitBuffer >> m_BitsLeft) & 1);
            }
            return value;
        }

        /// <summary>
        /// Reads a two's-complement signed bit field.
        /// </summary>
        /// <param name="count">The number of bits, 0 to 31.</param>
        /// <returns>The value.</returns>
        public int ReadSignedBits(int count)
        {
            int value = ReadBits(count);
            if (count > 0 && (value & (1 << (count - 1))) != 0)
            {
                value -= 1 << count;
            }
            return value;
        }

        /// <summary>
        /// Drops the bits left of the current byte, so the next read starts on a whole byte.
        /// </summary>
        public void AlignToByte()
        {
            m_BitsLeft = 0;
        }

        private static int StreamReadFully(Stream source, byte[] buffer)
        {
            int total = 0;
            int read;
            while (total < buffer.Length && (read = source.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += read;
            }
            return total;
        }
    }
}
