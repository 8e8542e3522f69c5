/*
 * Shows a tournament's tables and players in two lists, plus a detail list for the selected table,
 * and loads their data on demand through the tournament lobby zone. UpdateDataSections enables the
 * players, tables and table-players sections and requests only data that has never been received.
 * Double-clicking a table opens it, and double-clicking a player selects that player's table.
 * Every change of SelectedTable, including the one forced on Loaded, runs OnSelectedTableChanged,
 * which requests that table's details and shows a loading indicator until the request completes.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonUI.Controls;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Model.ORM;
using System.Diagnostics.Contracts;

namespace PokerClient.UI.GameViews.TournamentLobbyTabs
{
	/// <summary>Interaction logic for PlayersTab.xaml</summary>
	public partial class PlayersTab : TournamentLobbyTab
	{
		#region Dependency Objects

		/// <summary>
		/// <see cref="SelectedTable"/>のD-プロパティ
		/// </summary>
		public static readonly DependencyProperty SelectedTableProperty = DependencyProperty.Register("SelectedTable", typeof(TournamentTableHeader), typeof(PlayersTab), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnSelectedTableChanged));

		/// <summary>
		/// <see cref="SelectedPlayer"/>のD-プロパティ
		/// </summary>
		public static readonly DependencyProperty SelectedPlayerProperty = DependencyProperty.Register("SelectedPlayer" , typeof(PlayerInformation) , typeof(PlayersTab) , new FrameworkPropertyMetadata(null , FrameworkPropertyMetadataOptions.None));

		#endregion

		#region Functions

		public PlayersTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting null and then the old value makes the property change twice, so
		/// OnSelectedTableChanged runs again now that the control is loaded; if the value was
		/// already null, neither set counts as a change and nothing runs.
		/// </summary>
		private void thisControl_Loaded(object sender , RoutedEventArgs e)
		{
			var temp = this.SelectedTable;
			this.SelectedTable = null;
			this.SelectedTable = temp;
		}

		#endregion

		#region Properties

		/// <summary>
		/// テーブルリストで選択されているテーブル
		/// </summary>
		[Obfuscation(Exclude = true , Feature = "renaming")]
		public TournamentTableHeader SelectedTable
		{
			get { return (TournamentTableHeader)GetValue(SelectedTableProperty); }
			set { SetValue(SelectedTableProperty, value); }
		}

		/// <summary>
		/// プレイヤーリストで選択されているプレイヤー
		/// </summary>
		[Obfuscation(Exclude = true , Feature = "renaming")]
		public PlayerInformation SelectedPlayer
		{
			get { return (PlayerInformation)GetValue(SelectedPlayerProperty); }
			set { SetValue(SelectedPlayerProperty , value); }
		}

		#endregion

		#region Overrides

		/// <summary>
		/// <see cref="TournamentLobbyTab.UpdateDataSections()"/>
		/// </summary>
		protected override void UpdateDataSections()
		{
			if (Zone == null)
				return;
			if (!IsVisible)
				return;
			Zone.EnableDataSections(TournamentLobbyZone.DataSections.Players | TournamentLobbyZone.DataSections.Tables | TournamentLobbyZone.DataSections.TablePlayers);
			//tournamentTablesとtournamentTournamentTableInfoは関連しているので同じローディングインジケータを使用する
			LobbyRequestHandle handle = NullLobbyRequestHandle.Instance;
			// Refresh only when the table list is empty or has never been updated (UpdateCount 0);
			// otherwise the shared NullLobbyRequestHandle.Instance is given to the indicator
			// instead of a new request.
			if (Zone.Tournament.TableInfo.IsEmpty || Zone.Tournament.TableInfo.UpdateCount < 1)
				handle = Zone.RefreshTables();

			lsvTournamentTables.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);

			handle = NullLobbyRequestHandle.Instance;
			if (Zone.Tournament.PlayerInfo.IsEmpty || Zone.Tournament.PlayerInfo.UpdateCount < 1)
				handle = Zone.RefreshAllPlayers();

			lsvPlayerList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
		}

		#endregion

		#region Event Handlers

		private void lsvTournamentTables_MouseDoubleClick(object sender , MouseButtonEventArgs e)
		{
			if ((DataContext as TournamentLobby) == null)
				return;

			DependencyObject depObj = e.OriginalSource as DependencyObject;
			if (depObj != null) {
				// Walk up the visual tree from the clicked element, stopping at the list itself,
				// to find the row that was hit; the first ListViewItem ends the search even if its
				// data is not a table header.
				for (DependencyObject temp = depObj ; temp != null && temp != this.lsvTournamentTables ; temp = VisualTreeHelper.GetParent(temp)) {
					if (temp is ListViewItem) {
						TournamentTableHeader newSelTable = (temp as ListViewItem).DataContext as TournamentTableHeader;
						if (newSelTable != null) {
							PokerApplicationCommands.OpenZone.Execute(newSelTable, null);
						}
						break;
					}
				}
			}
		}

		private void lsvPlayerList_MouseDoubleClick(object sender , MouseButtonEventArgs e)
		{
			var lobby = DataContext as TournamentLobby;
			if (lobby == null)
				return;

			var selPlayer = this.SelectedPlayer;
			// Players with HasPlace set are ignored.
			if (selPlayer == null || selPlayer.HasPlace)
				return;

			// Table IDs are compared as strings, e.g. Table 12 becomes "12" and matches a header
			// whose TableID is "12"; setting SelectedTable then loads that table through
			// OnSelectedTableChanged.
			var tableId = selPlayer.Table.ToString();

			foreach (TournamentTableHeader table in lobby.TablesList) {
				if (table.TableID.Equals(tableId)) {
					this.SelectedTable = table;
					lsvTournamentTables.ScrollIntoView(table);
					break;
				}
			}
		}

		private static void OnSelectedTableChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
		{
			var pT = d as PlayersTab;
			DebugUtil.AssertNotNull(pT);
			if (pT == null)
				return;
			var lobby = pT.DataContext as TournamentLobby;
			if (lobby == null)
				return;
			var tLZone = lobby.Zone as TournamentLobbyZone;
			if (tLZone == null)
				return;

			LobbyRequestHandle handle = NullLobbyRequestHandle.Instance;

			// Clearing the selection sends no request, but the indicator is still called with the
			// null handle's Completed.
			if (pT.SelectedTable != null) {
				handle = tLZone.UpdateSelectedTable(pT.SelectedTable);
			}
			pT.lsvSelectedTable.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
		}

		#endregion
	}
}
