/*
 * Places a promotion can be shown, with Unknown as the zero default.
 */
namespace PokerClient.UI.Controls {
	public enum PromotionPosition {
		Unknown,
		MainLobby,
		News,
		TournamentLobby,
		GameWindow
	}
}
