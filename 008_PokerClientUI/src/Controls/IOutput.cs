/*
 * Text output contract: clear it, or append text with or without a line break.
 */
namespace PokerClient.UI.Controls {
	public interface IOutput {
		void Clear();
		void AppendLine(string text);
		void AppendText(string text);
	}
}
