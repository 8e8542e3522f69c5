/*
 * Tournament table-count filter values, with TablesAll as the zero default.
 */
namespace PokerClient.UI.LobbyViews {
	public enum TournamentTable {
		TablesAll,
		Tables1,
		TablesMulti
	}
}
