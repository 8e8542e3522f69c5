/*
 * Byte-sized chat sources numbered 0 to 10 explicitly; None is 7, while 0 is Unknown.
 */
namespace TORRILOR.Game.Poker
{
	public enum PlayerChatType : byte
	{
		Unknown      = 0,
		PLR          = 1,
		OBS          = 2,
		SUP          = 3,
		SYS          = 4,
		CELP         = 5,
		CELO         = 6,
		None         = 7,
		ValdaRiaTeam = 8,
		ShowsPublicCardType1 = 9,
		ShowsPublicCardType2 = 10
	}
}
