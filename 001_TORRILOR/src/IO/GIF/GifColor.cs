/*
 * Color triple marshaled as three consecutive unpadded bytes: R, then G, then B.
 */
namespace TORRILOR.IO.GIF {
    using System.Runtime.InteropServices;
    [StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
    public struct GifColor {
        public byte R;
        public byte G;
        public byte B;
    }
}
