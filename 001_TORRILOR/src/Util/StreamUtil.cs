using System;
using System.IO;

namespace TORRILOR.Util
{
    /// <summary>
    /// Stream copying and signature helpers. <see cref="Copy"/> and <see cref="EnsureAtStart"/> can
    /// also be called as extension methods on a stream.
    /// </summary>
    public static class StreamUtil
    {
        private const int BUFFER_SIZE = 8192;

        /// <summary>
        /// Copies from the source's current position to its end, reading until the source returns
        /// no more data (so its length need not be known, as for network or inflating streams).
        /// Returns the number of bytes copied; neither stream is rewound.
        /// </summary>
        public static int BlindCopyTo(Stream source, Stream dest)
        {
            return BlindCopyTo(source, dest, int.MaxValue);
        }

        /// <summary>
        /// Copies at most <paramref name="maxLength"/> bytes from the source's current position,
        /// reading until that many were copied or the source returns no more data. Returns the
        /// number of bytes copied, which the caller can compare with the length it expected.
        /// </summary>
        public static int BlindCopyTo(Stream source, Stream dest, int maxLength)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (dest == null)
                throw new ArgumentNullException("dest");

            byte[] buffer = new byte[BUFFER_SIZE];
            int total = 0;
            while (total < maxLength)
            {
                int read = source.Read(buffer, 0, Math.Min(buffer.Length, maxLength - total));
                if (read <= 0)
                    break;
                dest.Write(buffer, 0, read);
                total += read;
            }
            return total;
        }

        /// <summary>
        /// Copies everything from the source's current position to its end into
        /// <paramref name="dest"/>, and returns the number of bytes copied.
        /// </summary>
        public static long CopyTo(Stream source, Stream dest)
        {
            long total = 0;
            int read;
            byte[] buffer = new byte[BUFFER_SIZE];
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                dest.Write(buffer, 0, read);
                total += read;
            }
            return total;
        }

        /// <summary>
        /// Fills <paramref name="dest"/> with the stream's content from its start (when the stream
        /// can seek), up to the array's length, and leaves the stream's position as it was.
        /// Returns the number of bytes read.
        /// </summary>
        public static int CopyTo(Stream source, byte[] dest)
        {
            long position = source.CanSeek ? source.Position : 0;
            if (source.CanSeek)
                source.Position = 0;

            int total = 0;
            int read;
            while (total < dest.Length && (read = source.Read(dest, total, dest.Length - total)) > 0)
                total += read;

            if (source.CanSeek)
                source.Position = position;
            return total;
        }

        /// <summary>
        /// Returns an independent in-memory copy of the whole stream, positioned at its start. A
        /// seekable source is read from its start and keeps its position; any other source is read
        /// from where it is.
        /// </summary>
        public static MemoryStream Copy(this Stream source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            long position = source.CanSeek ? source.Position : 0;
            MemoryStream copy = source.CanSeek ? new MemoryStream((int)Math.Max(0, source.Length)) : new MemoryStream();
            if (source.CanSeek)
                source.Position = 0;

            CopyTo(source, copy);

            if (source.CanSeek)
                source.Position = position;
            copy.Position = 0;
            return copy;
        }

        /// <summary>
        /// Moves a seekable stream back to its start and returns the same stream, so it can be
        /// used inline. A stream that cannot seek is returned unchanged.
        /// </summary>
        public static T EnsureAtStart<T>(this T stream) where T : Stream
        {
            if (stream != null && stream.CanSeek && stream.Position != 0)
                stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// True when <paramref name="data"/> starts with all bytes of <paramref name="pattern"/>.
        /// </summary>
        public static bool MatchBytes(byte[] data, byte[] pattern)
        {
            return MatchBytes(data, 0, pattern);
        }

        /// <summary>
        /// True when <paramref name="data"/> holds all bytes of <paramref name="pattern"/> starting
        /// at <paramref name="offset"/>. Data too short for the pattern never matches.
        /// </summary>
        public static bool MatchBytes(byte[] data, int offset, byte[] pattern)
        {
            if (data == null || pattern == null || offset < 0 || data.Length - offset < pattern.Length)
                return false;

            for (int i = 0; i < pattern.Length; ++i)
            {
                if (data[offset + i] != pattern[i])
                    return false;
            }
            return true;
        }
    }
}
