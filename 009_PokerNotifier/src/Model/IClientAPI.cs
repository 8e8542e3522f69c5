/*
 * Declares a client check plus a request to open a tournament lobby by ID.
 */
namespace PokerNotifier.Model
{
	internal interface IClientAPI
	{
		bool IsClientRunning { get; }
		void OpenTournamentLobby(int tournamentID);
	}
}
