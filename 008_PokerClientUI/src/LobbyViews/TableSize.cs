/*
 * Table size choices; each value equals its size, and zero means all sizes.
 */
namespace PokerClient.UI.LobbyViews {
	public enum TableSize {
		TableSizeAll = 0,
		TableSize2 = 2,
		TableSize6 = 6,
		TableSize9 = 9,
		TableSize10 = 10
	}
}
