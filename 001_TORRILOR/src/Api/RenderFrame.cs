/*
 * Value struct describing one rendered frame: frame number, overall clip rectangle, size, buffer
 * size and a count of clip rectangles.
 */
using System.Drawing;

namespace TORRILOR.Api
{
	public struct RenderFrame
	{
		public int Frame;
		public Rectangle ClipRect;
		public int Width;
		public int Height;
		public uint BufferSize;
		public int ClipRectCount;
		/// <summary>
		/// Ten patch slots, ClipPatches0 to ClipPatches9, held as separate fields rather than an
		/// array.
		/// </summary>
		public Rectangle ClipPatches0;
		public Rectangle ClipPatches1;
		public Rectangle ClipPatches2;
		public Rectangle ClipPatches3;
		public Rectangle ClipPatches4;
		public Rectangle ClipPatches5;
		public Rectangle ClipPatches6;
		public Rectangle ClipPatches7;
		public Rectangle ClipPatches8;
		public Rectangle ClipPatches9;
	}
}
