/*
 * Ranks Two to Ace are 0 to 12, so comparing values compares ranks.
 */
namespace TORRILOR.Game.Common
{
	public enum Rank : byte
	{
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Jack,
		Queen,
		King,
		Ace,
		Unknown,
		Invalid
	}
}
