/*
 * Parses GIF data from the asset's source stream once in Init, then answers size, background,
 * frame count and frame delays from that parsed result.
 */
using System;
using System.Collections.Generic;
using TORRILOR.IO.GIF;

namespace TORRILOR.Game.Assets.Types {
    public class GifAsset : ImageAsset {
        private GifInfo m_Info;

        public GifAsset(AssetManager owner, AssetLoaderContext context)
            : base(owner, context) {
        }

        protected override void Init() {
            base.Init();
            byte[] data;
            if (this.Source is System.IO.MemoryStream) {
                // GetBuffer hands over the stream's underlying array without copying, and parsing
                // starts at index 0 whatever the stream's position.
                data = ((System.IO.MemoryStream)this.Source).GetBuffer();
            } else {
                data = new byte[this.Source.Length];
                TORRILOR.Util.StreamUtil.CopyTo(this.Source, data);
            }
            m_Info = ParseGif.ParseGifDataStream(data, 0);
        }

        public override int Width { get { return m_Info.Width; } }

        public override int Height { get { return m_Info.Height; } }

        public GifColor Background { get { return m_Info.Background; } }

        public int FrameCount { get { return m_Info.Delays.Count; } }

        public IList<int> FrameTimes { get { return m_Info.Delays; } }

        /// <summary>
        /// One delay entry means a still image, so zero or one frames report false.
        /// </summary>
        public override bool SupportsAnimation { get { return this.FrameCount > 1; } }
    }
}
