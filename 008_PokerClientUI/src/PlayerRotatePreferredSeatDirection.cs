/*
 * Preferred seat rotation direction, with Unknown as the zero default.
 */
namespace PokerClient.UI {
	public enum PlayerRotatePreferredSeatDirection {
		Unknown,
		Clockwise,
		CounterClockwise
	}
}
