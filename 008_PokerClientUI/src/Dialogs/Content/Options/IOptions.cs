/*
 * Options page contract used to commit edits, open a sub-tab with state, or close.
 */
namespace PokerClient.UI.Dialogs.Content.Options {
	internal interface IOptions {
		void CommitChanges();
		bool RequiredLogin { get; }
		void ShowSubTab(OptionSubTabIdentifier subTab, object state);
		void Close();
	}
}
