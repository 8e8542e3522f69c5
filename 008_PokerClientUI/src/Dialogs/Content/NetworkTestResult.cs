/*
 * Outcome of a network test, with Unknown as the zero default.
 */
namespace PokerClient.UI.Dialogs.Content {
	public enum NetworkTestResult {
		Unknown,
		Ok,
		Warning,
		Fail
	}
}
