namespace TORRILOR.IO.GIF
{
    using System.Collections.Generic;

    /// <summary>
    /// What <see cref="ParseGif"/> reads from a GIF file: the logical screen size, the background
    /// colour and the delay of each frame.
    /// </summary>
    public sealed class GifInfo
    {
        private readonly List<int> m_Delays = new List<int>();

        /// <summary>
        /// The logical screen width in pixels.
        /// </summary>
        public int Width { get; internal set; }

        /// <summary>
        /// The logical screen height in pixels.
        /// </summary>
        public int Height { get; internal set; }

        /// <summary>
        /// The background colour from the global colour table; black when the file has none.
        /// </summary>
        public GifColor Background { get; internal set; }

        /// <summary>
        /// One delay per frame, in hundredths of a second as the file gives it (0 when the frame
        /// has no graphic control extension).
        /// </summary>
        public List<int> Delays
        {
            get { return m_Delays; }
        }
    }
}
