/*
 * Byte-sized packing kinds; Bitmap is 0 and so the default.
 */
using System.Drawing;

namespace TORRILOR.Game.Assets.Types
{
	public enum PackingType : byte
	{
		Bitmap
		, SolidColor
	};

}
