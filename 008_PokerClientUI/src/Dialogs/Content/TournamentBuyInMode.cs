/*
 * Tournament buy-in modes, from the first BuyIn through addon, rebuys and re-entry.
 */
namespace PokerClient.UI.Dialogs.Content {
	public enum TournamentBuyInMode {
		BuyIn,
		Addon,
		RebuySingle,
		RebuyDouble,
		RebuyMultiple,
		ReEntry
	}
}
