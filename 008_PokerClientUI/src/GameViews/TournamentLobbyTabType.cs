/*
 * Tournament lobby tab kinds, with Summary as the zero default.
 */
namespace PokerClient.UI.GameViews {
	public enum TournamentLobbyTabType {
		Summary,
		Players,
		Prizes,
		Info,
		Satellite
	}
}
