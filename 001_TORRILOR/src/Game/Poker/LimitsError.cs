/*
 * Limit errors as int; None is 0, the no-error default.
 */
namespace TORRILOR.Game.Poker
{
	public enum LimitsError : int
	{
		None,
		BuyIn,
		Loss,
		Time,
		BreakLimitReached
	}
}
