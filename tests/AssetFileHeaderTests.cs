/*
 * Builds minimal SWF and GIF files in memory and checks the header readers the asset types rely
 * on. SwfBody produces the RECT, frame rate, frame count and End tag. ReadSwf prefixes that body
 * with a signature, version and length and hands the stream to SwfHeader through SwfReader.
 * AssertSwf checks the values that both the plain and the zlib-compressed variant must give. The
 * GIF tests feed ParseGif.ParseGifDataStream a zero-padded file, one cut short and one with an
 * unknown version.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using TORRILOR.IO;
    using TORRILOR.IO.GIF;
    using Xunit;

    /// <summary>
    /// The headers the asset types read: a SWF file's as FlashAsset reads it, a GIF's as GifAsset
    /// does.
    /// </summary>
    public class AssetFileHeaderTests
    {
        /// <summary>
        /// A SWF body: a 15-bit RECT from (-200, 0) to (10800, 8000) twips, 24.5 fps, 10 frames, an End tag.
        /// </summary>
        private static byte[] SwfBody()
        {
            // Bits are collected most significant first and packed into bytes afterwards, because
            // the RECT fields are not byte aligned.
            var bits = new List<bool>();
            Action<int, int> put = (value, count) =>
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    bits.Add(((value >> i) & 1) != 0);
                }
            };
            // The first 5 bits give the width of each following field, which is 15.
            put(15, 5);
            foreach (int v in new[] { -200, 10800, 0, 8000 })
            {
                // Masking to 15 bits keeps the two's complement form of negatives: -200 becomes
                // 0x7F38, which must read back as -200 for the width to come out at 550.
                put(v & 0x7FFF, 15);
            }
            var body = new List<byte>();
            // 5 + 4 × 15 = 65 bits fill nine bytes. The bounds check in the inner loop pads the
            // last seven bits with zeros.
            for (int i = 0; i < bits.Count; i += 8)
            {
                int b = 0;
                for (int j = 0; j < 8; j++)
                {
                    b = (b << 1) | (i + j < bits.Count && bits[i + j] ? 1 : 0);
                }
                body.Add((byte)b);
            }
            // After the RECT comes the frame rate as 8.8 fixed point with the fraction byte first
            // (0x80 is 0.5, so 24 gives 24.5). Then come the frame count 10 as two little-endian
            // bytes and two zero bytes for the End tag.
            body.AddRange(new byte[] { 0x80, 24, 10, 0, 0, 0 });
            return body.ToArray();
        }

        private static SwfHeader ReadSwf(string signature, byte[] payload, int bodyLength)
        {
            var file = new MemoryStream();
            file.Write(Encoding.ASCII.GetBytes(signature), 0, 3);
            file.WriteByte(9);
            // The length field counts the whole uncompressed file, its 8 header bytes included,
            // even when the payload is compressed.
            file.Write(BitConverter.GetBytes(8 + bodyLength), 0, 4);
            file.Write(payload, 0, payload.Length);
            file.Position = 0;
            return new SwfHeader(new SwfReader(file));
        }

        private static void AssertSwf(SwfHeader header)
        {
            Assert.Equal(9, header.Version);
            Assert.Equal(24.5f, header.FrameRate);
            Assert.Equal(10, header.FrameCount);
            // The width is 10800 - (-200) = 11000 twips, which at 20 twips per pixel is 550. The
            // height is 8000 / 20 = 400.
            Assert.Equal(550, SwfReader.TwipsToPixels(header.FrameSize.Width));
            Assert.Equal(400, SwfReader.TwipsToPixels(header.FrameSize.Height));
        }

        [Fact]
        public void UncompressedSwfHeaderGivesSizeRateAndFrames()
        {
            byte[] body = SwfBody();
            AssertSwf(ReadSwf("FWS", body, body.Length));
        }

        [Fact]
        public void CompressedSwfIsInflatedBeforeItsHeaderIsRead()
        {
            byte[] body = SwfBody();
            var zlib = new MemoryStream();
            // DeflateStream writes raw deflate data, so the two zlib header bytes are written by
            // hand ahead of it.
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x9C);
            // leaveOpen is true so the MemoryStream can still be read after disposing the
            // deflater, which writes its last block.
            using (var deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
            {
                deflate.Write(body, 0, body.Length);
            }
            // The length passed is the inflated body's, as a CWS file stores it.
            AssertSwf(ReadSwf("CWS", zlib.ToArray(), body.Length));
        }

        [Fact]
        public void OtherDataIsNotTakenForSwf()
        {
            // A GIF signature is rejected instead of being read as a SWF header.
            Assert.Throws<InvalidDataException>(() => ReadSwf("GIF", new byte[16], 16));
        }

        /// <summary>
        /// A 3x2 GIF89a with a two-colour global table (background index 1, red), a looping
        /// application extension, then two frames with delays 10 and 20, the second with a local
        /// colour table.
        /// </summary>
        private static byte[] Gif()
        {
            var gif = new List<byte>(Encoding.ASCII.GetBytes("GIF89a"));
            gif.AddRange(new byte[] { 3, 0, 2, 0, 0x80, 1, 0, 0, 0, 0, 255, 0, 0 });
            gif.AddRange(new byte[] { 0x21, 0xFF, 11 });
            gif.AddRange(Encoding.ASCII.GetBytes("NETSCAPE2.0"));
            gif.AddRange(new byte[] { 3, 1, 0, 0, 0 });
            gif.AddRange(new byte[] { 0x21, 0xF9, 4, 0, 10, 0, 0, 0 });
            gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 3, 0, 2, 0, 0, 2, 2, 0x44, 0x01, 0 });
            gif.AddRange(new byte[] { 0x21, 0xF9, 4, 0, 20, 0, 0, 0 });
            gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 3, 0, 2, 0, 0x80, 0, 0, 0, 1, 1, 1, 2, 2, 0x44, 0x01, 0 });
            gif.Add(0x3B);
            return gif.ToArray();
        }

        [Fact]
        public void GifGivesSizeBackgroundAndOneDelayPerFrame()
        {
            // GifAsset hands over a MemoryStream's whole buffer, zeros after the data included.
            byte[] data = Gif().Concat(new byte[64]).ToArray();
            // Parsing starts at offset 0 and has to end at the trailer without taking the zero
            // padding for more frames.
            GifInfo info = ParseGif.ParseGifDataStream(data, 0);
            Assert.Equal(3, info.Width);
            Assert.Equal(2, info.Height);
            Assert.Equal(255, info.Background.R);
            Assert.Equal(0, info.Background.G);
            // There is one delay per frame, in file order.
            Assert.Equal(new[] { 10, 20 }, info.Delays);
        }

        [Fact]
        public void GifCutInItsSecondFrameKeepsTheFirst()
        {
            byte[] data = Gif();
            // Dropping the last four bytes removes the trailer and the end of the second frame's
            // data. The first frame's delay is still reported.
            Array.Resize(ref data, data.Length - 4);
            Assert.Equal(new[] { 10 }, ParseGif.ParseGifDataStream(data, 0).Delays);
        }

        [Fact]
        public void OtherDataIsNotTakenForGif()
        {
            // The version after GIF is not one the parser accepts, so it throws.
            Assert.Throws<InvalidDataException>(() => ParseGif.ParseGifDataStream(Encoding.ASCII.GetBytes("GIF90a0000000000"), 0));
        }
    }
}
