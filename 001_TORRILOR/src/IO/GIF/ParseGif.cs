namespace TORRILOR.IO.GIF
{
    using System;
    using System.IO;

    /// <summary>
    /// Reads the header, the background colour and the frame delays of a GIF87a/GIF89a data
    /// stream, skipping the image data.
    /// </summary>
    public static class ParseGif
    {
        private const byte EXTENSION = 0x21;
        private const byte IMAGE = 0x2C;
        private const byte GRAPHIC_CONTROL = 0xF9;

        /// <summary>
        /// Parses the GIF data starting at an offset. A stream cut short after its header keeps
        /// the frames read before the cut.
        /// </summary>
        /// <param name="data">The bytes holding the GIF.</param>
        /// <param name="offset">Where the GIF starts in data.</param>
        /// <returns>The size, background and frame delays.</returns>
        /// <exception cref="InvalidDataException">The data does not start with a GIF header.</exception>
        public static GifInfo ParseGifDataStream(byte[] data, int offset)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            int pos = offset;
            if (offset < 0 || data.Length - offset < 13 || data[pos] != 'G' || data[pos + 1] != 'I' || data[pos + 2] != 'F'
                || data[pos + 3] != '8' || (data[pos + 4] != '7' && data[pos + 4] != '9') || data[pos + 5] != 'a')
            {
                throw new InvalidDataException("Not a GIF data stream");
            }

            GifInfo info = new GifInfo();
            info.Width = ReadUInt16(data, pos + 6);
            info.Height = ReadUInt16(data, pos + 8);
            byte packed = data[pos + 10];
            int backgroundIndex = data[pos + 11];
            pos += 13;

            if ((packed & 0x80) != 0)
            {
                int tableSize = 2 << (packed & 0x07);
                if (backgroundIndex < tableSize && pos + backgroundIndex * 3 + 2 < data.Length)
                {
                    int c = pos + backgroundIndex * 3;
                    info.Background = new GifColor { R = data[c], G = data[c + 1], B = data[c + 2] };
                }
                pos += tableSize * 3;
            }

            int delay = 0;
            while (pos < data.Length)
            {
                byte introducer = data[pos++];
                if (introducer == EXTENSION && pos < data.Length)
                {
                    byte label = data[pos++];
                    // A graphic control block: size 4, flags, delay (2 bytes), transparent index.
                    if (label == GRAPHIC_CONTROL && pos + 4 < data.Length && data[pos] == 4)
                    {
                        delay = ReadUInt16(data, pos + 2);
                    }
                    pos = SkipSubBlocks(data, pos);
                }
                else if (introducer == IMAGE && pos + 9 <= data.Length)
                {
                    byte imagePacked = data[pos + 8];
                    pos += 9;
                    if ((imagePacked & 0x80) != 0)
                    {
                        pos += (2 << (imagePacked & 0x07)) * 3;
                    }
                    // The LZW minimum code size, then the image data's sub-blocks.
                    pos = SkipSubBlocks(data, pos + 1);
                    if (pos > data.Length)
                    {
                        break;
                    }
                    info.Delays.Add(delay);
                    delay = 0;
                }
                else
                {
                    // The trailer (0x3B), a cut or anything unknown ends the stream.
                    break;
                }
            }
            return info;
        }

        /// <summary>
        /// The position after a chain of length-prefixed sub-blocks and its zero terminator; past
        /// the end of data when the chain is cut short.
        /// </summary>
        private static int SkipSubBlocks(byte[] data, int pos)
        {
            while (pos < data.Length)
            {
                int size = data[pos++];
                if (size == 0)
                {
                    return pos;
                }
                pos += size;
            }
            return data.Length + 1;
        }

        private static int ReadUInt16(byte[] data, int pos)
        {
            return data[pos] | (data[pos + 1] << 8);
        }
    }
}
