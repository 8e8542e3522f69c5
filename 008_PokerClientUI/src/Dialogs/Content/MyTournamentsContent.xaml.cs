namespace PokerClient.UI.Dialogs.Content
{
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Markup;
	using TORRILOR.Game.Poker;
	using TORRILOR.Game.Poker.Headers;
	using TORRILOR.Localization;
	using TORRILOR.Lobby;
	using TORRILOR.Model;
	using TORRILOR.Service;
	using TORRILOR.Threading;
	using TORRILOR.Util;
	using TORRILOR.Util.Collections;
	using TORRILOR.View;
	using CommonUI;
	using CommonUI.Controls;
	using CommonUI.Dialogs.Content;
	using CommonUI.Layouts;
	using CommonUI.Util;

	
	public partial class MyTournamentsContent : DialogContentBase
	{
		
		
		public static readonly DependencyProperty LastUpdateTimeProperty;

		
		private SafeTimer m_RefreshTimer;

		
/// <summary>
/// The LastUpdateTime property is registered once per type, before any instance exists.
/// </summary>
static MyTournamentsContent()
		{
			LastUpdateTimeProperty = DependencyProperty.Register("LastUpdateTime", typeof(System.DateTime), typeof(MyTournamentsContent));
		}

		
		/// <summary>
		/// Only the Loaded handler is attached here. The lobby and collection subscriptions wait
		/// for OnLoaded, when the lobby user is expected to exist.
		/// </summary>
		public MyTournamentsContent() : base(new WindowLayoutIdentifier("MyTournamentsContent", true))
		{
			this.Loaded += new RoutedEventHandler(this.OnLoaded);
			base.DialogClosed += new System.EventHandler(this.OnDialogClosed);
			this.LastUpdateTime = System.DateTime.MinValue;
			this.InitializeComponent();
		}

		
		private static TORRILOR.Lobby.GameLobby Lobby
		{
			get
			{
				return ServiceLocator.Get<GameLobby>();
			}
		}

		
		public System.DateTime LastUpdateTime
		{
			get
			{
				return (System.DateTime)base.GetValue(MyTournamentsContent.LastUpdateTimeProperty);
			}
			set
			{
				base.SetValue(MyTournamentsContent.LastUpdateTimeProperty, value);
			}
		}

		
		/// <summary>
		/// Only games with a TournamentID are kept; -1 is the default when the value is absent. Ids
		/// the lobby cannot find are logged and dropped, so the result can be shorter than the
		/// input list.
		/// </summary>
		private static List<TournamentHeader> DetermineIntersection(BindableList<GameActiveRecord> list)
		{
			var res = new List<TournamentHeader>();
			foreach (GameActiveRecord game in (global::TORRILOR.Util.Collections.BindableCollection)list) {
				var id = game.GetValue("TournamentID", -1);
				if (id != -1) {
					var header = Lobby.Find(id.ToString(), typeof(TournamentHeader), false) as TournamentHeader;
					if (header == null) {
						Log.Warning("Failed to find expected tournament: " + id, null);
						continue;
					}
					res.Add(header);
				}
			}
			return res;
		}

		
		/// <summary>
		/// Ticket ids are looked up directly as tournament ids, with the last Find argument true,
		/// unlike the active-games lookup. Headers that are not found are logged and skipped.
		/// </summary>
		private static List<TournamentHeader> DetermineIntersection(BindableList<GameTicket> list)
		{
			var res = new List<TournamentHeader>();
			foreach (GameTicket ticket in list) {
				var id = ticket.TicketID;
				DebugUtil.AssertNotNullOrEmpty(id);
				var header = Lobby.Find(id, typeof(TournamentHeader), true) as TournamentHeader;
				if (header == null) {
					Log.Warning("Failed to find expected tournament: " + id, null);
					continue;
				}
				res.Add(header);
			}
			return res;
		}


		
		/// <summary>
		/// The list is rebound only while logged in, but the update time is stamped either way.
		/// </summary>
		private void OnActiveGames_UpdateEnded(object sender, System.EventArgs e)
		{
			if (Lobby.IsLoggedIn) {
				this.TournamentList.DataContext = DetermineIntersection(Lobby.User.ActiveGames);
			}
			var clock = ServiceLocator.Get<GameLobby>();
			// Without a lobby, local time is used unchanged instead of game time.
			this.LastUpdateTime = ((clock != null) ? clock.GameClock.LocalToGame(System.DateTime.Now) : System.DateTime.Now);
		}

		
		private void OnDialogClosed(object sender, System.EventArgs e)
		{
			// The guard makes a second close notification harmless. The timer is disabled before
			// it is disposed, so it cannot fire mid-teardown.
			if (this.m_RefreshTimer == null) {
				return;
			}
			this.m_RefreshTimer.Enable = false;
			this.m_RefreshTimer.Dispose();
			this.m_RefreshTimer = null;
		}

		
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Detaching first means the subscriptions below are made once, even if the control is
			// loaded again.
			this.Loaded -= new RoutedEventHandler(this.OnLoaded);
			this.RegisterForLanguageChange();
			Lobby.RegisteredForGame += new System.EventHandler(this.OnLobby_RegisteredForGame);
			Lobby.UnRegisteredForGame += new System.EventHandler(this.OnLobby_UnRegisteredForGame);
			((global::TORRILOR.Util.Collections.BindableCollection)Lobby.User.ActiveGames).UpdateEnded += new System.EventHandler(this.OnActiveGames_UpdateEnded);
			((global::TORRILOR.Util.Collections.BindableCollection)Lobby.User.TicketsWithAvailableTournaments).UpdateEnded += new System.EventHandler(this.OnTickets_UpdateEnded);
			// The view refreshes every 300 seconds (5 minutes). The first refresh is delayed 2
			// seconds after load.
			this.m_RefreshTimer = new GenericSafeTimer("MyTournaments Resfresh", new TimerCallback(this.OnRefreshTick), System.TimeSpan.FromSeconds(300.0));
			EventHelper.DelayedRaiseAsync(new UIAction(this.Refresh), true, System.TimeSpan.FromSeconds(2.0), new object[0]);
		}

		
		/// <summary>
		/// Second step of a chain. Refresh loads games, this step loads tournament tokens, and
		/// OnTokensRefreshComplete loads connected games. Each step stops on an error or when
		/// logged out.
		/// </summary>
		[UISynchronizationRequired]
		private void OnLobbyRefreshComplete(LobbyRequestHandle h)
		{
			if (h == null || h.IsError) {
				return;
			}
			if (!Lobby.IsLoggedIn) {
				return;
			}
			var handle = Lobby.RefreshTournamentTokens();
			DebugUtil.AssertNotNull(handle);
			// The continuation is queued before the indicators are shown. Both wait on the same
			// Completed handle.
			EventHelper.RaiseAsync(handle.Completed, new UIAction(delegate() {
				this.OnTokensRefreshComplete(handle);
			}), new object[0]);
			this.TournamentList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
			this.TicketList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
		}

		
		private void OnLobby_RegisteredForGame(object sender, System.EventArgs e)
		{
			EventHelper.RaiseAsync(new UIAction(this.Refresh), new object[0]);
		}

		
		private void OnLobby_UnRegisteredForGame(object sender, System.EventArgs e)
		{
			EventHelper.RaiseAsync(new UIAction(this.Refresh), new object[0]);
		}

		
		private void OnRefreshTick(object state)
		{
			EventHelper.RaiseAsync(new UIAction(this.Refresh), new object[0]);
		}

		
		private void OnTickets_UpdateEnded(object sender, System.EventArgs e)
		{
			if (Lobby.IsLoggedIn) {
				this.TicketList.DataContext = DetermineIntersection(Lobby.User.TicketsWithAvailableTournaments);
			}
		}

		
		private void OnTokensRefreshComplete(LobbyRequestHandle h)
		{
			// Last step of the chain: nothing follows the connected-games request, so only the
			// loading indicators track it.
			if (h == null || h.IsError) {
				return;
			}
			if (!Lobby.IsLoggedIn) {
				return;
			}
			var handle = Lobby.RefreshConnectedGames();
			DebugUtil.AssertNotNull(handle);
			this.TournamentList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
			this.TicketList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
		}

		
		private void Refresh()
		{
			// This step needs only a connection. The later steps of the chain also require a
			// login.
			if (!Lobby.IsConnected) {
				return;
			}
			var handle = Lobby.RefreshGames(Lobby.GetDefaultFilterForGameType("Tournaments"));
			DebugUtil.AssertNotNull(handle);
			this.TournamentList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
			this.TicketList.DisplayLoadingIndicator(true, handle.Completed, TranslatedText.Empty);
			EventHelper.RaiseAsync(handle.Completed, new UIAction(delegate() {
				this.OnLobbyRefreshComplete(handle);
			}), new object[0]);
		}

		
		private void RefreshButton_Click(object sender, RoutedEventArgs e)
		{
			// The button stays disabled for 4 seconds, which throttles repeated refresh requests.
			if (sender is SkinButton) {
				((SkinButton)sender).BeginDelayedEnable(System.TimeSpan.FromSeconds(4.0));
			}
			EventHelper.RaiseAsync(new UIAction(this.Refresh), new object[0]);
		}

		
		/// <summary>
		/// Resetting ItemsSource to null and back forces the items to be regenerated, so they pick
		/// up text in the new language.
		/// </summary>
		private void RegisterForLanguageChange()
		{
			TranslationHelper.Instance.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) {
				var data = this.TournamentList.ItemsSource;
				this.TournamentList.ItemsSource = null;
				this.TournamentList.ItemsSource = data;
				data = this.TicketList.ItemsSource;
				this.TicketList.ItemsSource = null;
				this.TicketList.ItemsSource = data;
			};
		}

		
		private void TournamentList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var item = sender as ListViewItem;
			if (item == null) {
				return;
			}
			var header = item.Content as TournamentHeader;
			if (header == null) {
				return;
			}
			ServiceLocator.Get<GameLobby>().Open(header);
		}

		
		/// <summary>
		/// Unregister is enabled only when at least one selected tournament is still in the
		/// Registering state.
		/// </summary>
		private void TournamentList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selectedCount = 0;
			foreach (object game in this.TournamentList.SelectedItems) {
				if (game is TournamentHeader && ((TournamentHeader)game).State == TournamentState.Registering) {
					selectedCount++;
				}
			}
			this.btnUnregister.IsEnabled = selectedCount > 0;
		}

		
		private void UnregisterButton_Click(object sender, RoutedEventArgs e)
		{
			// The 5-second disable starts before the confirmation, so it applies even when the
			// user answers No.
			if (sender is SkinButton) {
				((SkinButton)sender).BeginDelayedEnable(System.TimeSpan.FromSeconds(5.0));
			}
			var header = this.TournamentList.SelectedItem as TournamentHeader;
			if (header == null) {
				return;
			}
			var dialogs = base.View.GetService<IDialogServices>();
			PDialogResult result = dialogs.ShowMessage(new TranslatedText(TranslationId.ConfirmUnregisterMessage, new object[0]), new TranslatedText(TranslationId.UnregisterTitle, new object[0]), PMessageBoxButton.YesNo, true).DialogContentResult;
			if (result != PDialogResult.Yes) {
				return;
			}
			var handle = Lobby.UnRegister(header);
			// The list is refreshed whether or not the unregister succeeded. The success message
			// needs both completion and no error.
			EventHelper.RaiseAsync(handle.Completed, new UIAction(delegate() {
				if (handle.IsCompleted && !handle.IsError) {
					dialogs.ShowMessage(new TranslatedText(TranslationId.UnregisterSuccessful, new object[0]));
				}
				EventHelper.RaiseAsync(new UIAction(this.Refresh), new object[0]);
			}), new object[0]);
		}

		
		private void UseTicketButton_Click(object sender, RoutedEventArgs e)
		{
			// Reuses the double-click handler with the selected ticket's container. If no
			// container is found, the handler's null check returns early.
			this.TournamentList_MouseDoubleClick(this.TicketList.ItemContainerGenerator.ContainerFromItem(this.TicketList.SelectedItem), null);
		}
	}
}
