/*
 * Internal combinable bit flags for asset redirect groups; None is zero.
 */
using System;

namespace TORRILOR.Game.Assets
{
	[Flags]
	internal enum RedirectGroup
	{
		None = 0x0000,
		Packed = 0x0001,
		Med = 0x0002,
		Low = 0x0004,
		LPacked = 0x0008
	};
}
