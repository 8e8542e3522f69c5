/*
 * Command names for URL handling, numbered in declaration order from None to OpenCasinoGame.
 */
namespace PokerClient.Services {
	public enum UrlCommand {
		None,
		ShowMessage,
		NewWindow,
		CloseWindow,
		ReUse,
		SelectWelcome,
		SelectRingGames,
		SelectTournaments,
		SelectSitNGos,
		OpenTournament,
		RedeemTournament,
		OpenCasinoGame
	}
}
