/*
 * Lobby view contract exposing its parent game, view type and login need, plus a display hook.
 */
namespace PokerClient.UI.LobbyViews {
	public interface ILobbyView {
		string ParentGame { get; set; }
		LobbyViewType Type { get; }
		bool RequiresLogin { get; }
		void PrepareForDisplay();
	}
}
