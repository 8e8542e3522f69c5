/*
 * Option sub-tab identifiers whose names begin with the Game or Themes tab.
 */
namespace PokerClient.UI.Dialogs.Content {
	public enum OptionSubTabIdentifier {
		Unknown,
		Game_General,
		Game_Seating,
		Game_BuyIn,
		Game_AutoRebuy,
		Themes_Select,
		Themes_Edit
	}
}
