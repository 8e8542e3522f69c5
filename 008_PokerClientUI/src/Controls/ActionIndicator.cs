/*
 * Four kinds of action indicator, with Positive as the zero default.
 */
namespace PokerClient.UI.Controls {
	public enum ActionIndicator {
		Positive,
		Negative,
		Neutral,
		Generic
	}
}
