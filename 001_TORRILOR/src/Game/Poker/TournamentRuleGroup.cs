/*
 * Rule groups numbered 0 to 3; Unknown, at 0, is the default.
 */
namespace TORRILOR.Game.Poker
{
	public enum TournamentRuleGroup : byte
	{
		Unknown = 0,
		General = 1,
		ExtraTime = 2,
		RnA =3
	}
}
