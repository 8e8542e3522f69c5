/*
 * Tournament format values, with Standard as the zero default.
 */
namespace PokerClient.UI.LobbyViews {
	public enum TournamentFormat {
		Standard,
		CoinFlip,
		DoubleUp,
		Turbo,
		Kamikazi,
		Satellite,
		Shootout
	}
}
