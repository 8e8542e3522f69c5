namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// Unknown is 0, and later states are implicit, so their order fixes their numbers.
	/// </summary>
	public enum TournamentState : byte
	{
		Unknown = 0,
		Cancelled,
		Completed,
		Canceling,
		Announced,
		Running,
		Paused,
		Seating, //Seating : No More Registrations
		Full, //Full
		Registering, //Registering
		LateReg, // Open Registration - Displayed if Register Player to Tournament date is still on the future.
		FinalTableComplete,
		TimedOut,

	}
}
