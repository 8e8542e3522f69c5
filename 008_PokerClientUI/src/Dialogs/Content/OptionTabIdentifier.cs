/*
 * Option dialog tab identifiers, numbered in declaration order from General at zero.
 */
namespace PokerClient.UI.Dialogs.Content {
	public enum OptionTabIdentifier {
		General,
		Windows,
		Game,
		Avatar,
		Graphics,
		Audio,
		Themes,
		HandHistory
	}
}
