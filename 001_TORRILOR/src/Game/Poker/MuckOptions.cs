/*
 * Muck choice in a byte: 0 undecided, 1 muck, 2 show.
 */
namespace TORRILOR.Game.Poker
{
	public enum MuckOptions : byte
	{
		ssUndecided = 0,
		ssMuck      = 1,
		ssShow      = 2
	}
}
