/*
 * Combinable bit flags for asset handling; None is zero, PreserveVector the only bit.
 */
using System;

namespace TORRILOR.Game.Assets
{
	[Flags]
	public enum AssetHints
	{
		None = 0x0000,
		PreserveVector = 0x0001
	}
}
