/*
 * Kinds of lobby view, as returned by ILobbyView.Type.
 */
namespace PokerClient.UI.LobbyViews {
	public enum LobbyViewType {
		Web,
		RingGame,
		Tournament,
		Basic
	}
}
