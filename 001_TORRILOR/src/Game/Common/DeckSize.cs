/*
 * Byte-sized deck sizes; Small is 0, and None sits between Regular and Full.
 */
namespace TORRILOR.Game.Common
{
	public enum DeckSize : byte
	{
		Small,		// 2 - A
		Regular,	// 8 - A
		None,
		Full,
	}
}
