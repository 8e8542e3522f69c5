/*
 * Byte-sized suits 0 to 3, followed by Any, Unknown and Invalid.
 */
namespace TORRILOR.Game.Common
{
	public enum Suit : byte
	{
		Spades,
		Hearts,
		Diamonds,
		Clubs,
		Any,
		Unknown,
		Invalid
	}
}
