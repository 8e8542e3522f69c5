/*
 * Byte-sized seat states with explicit values 0 to 13; Empty, at 0, is the default.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerSeatState : byte
	{
		Empty=0,
		Unavailable=1,
		Reserved=2,
		SitOut=3,
		WaitBB=4,
		ReadyForNextHand=5,
		Playing=6,
		Sat=7,
		EmptyWaiting=8,
		Away=9,
		MTT_AwayEliminated=10,
		MTT_PlayoutEliminated=11,
		Leave_WaitEliminated=12,
		Leave_LeftEliminated=13
	}
}
