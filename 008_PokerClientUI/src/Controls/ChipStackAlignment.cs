/*
 * Chip stack alignment choices, with Center as the zero default.
 */
namespace PokerClient.UI.Controls {
	public enum ChipStackAlignment {
		Center,
		Left,
		Right
	}
}
