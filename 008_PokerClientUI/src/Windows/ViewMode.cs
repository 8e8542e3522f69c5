/*
 * Single or multi view mode, with Unknown as the zero default.
 */
namespace PokerClient.UI.Windows {
	public enum ViewMode {
		Unknown,
		Single,
		Multi
	}
}
