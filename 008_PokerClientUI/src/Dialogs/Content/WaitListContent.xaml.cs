/*
 * A wait-list dialog that either queues the user for the one table in BasedOnZone or asks for the
 * next available table with the same game, seat count, turbo mode and a chosen stake. Setting
 * BasedOnZone copies its game header, seat count and turbo flag into dependency properties. Their
 * change callbacks rebuild the minimum-players choices and the stakes table, whose Items feed
 * AvailableStakes through a binding made in OnInitialized. Submit runs the connection, count,
 * duplicate and seat checks before handing a request to the WaitListManager, whose Records the
 * list shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommonUI.Controls;
using TORRILOR;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using CommonUI.Dialogs.Content;
using CommonUI.Layouts;
using TORRILOR.Localization;
using TORRILOR.View;

namespace PokerClient.UI.Dialogs.Content {
	public partial class WaitListContent : DialogContentBase {
		#region Fields

		/// <summary>
		/// Submit refuses a new request once the manager already holds this many records.
		/// </summary>
		public const int MAX_REQUESTS = 8;
		public static readonly DependencyProperty RecordsProperty = DependencyProperty.Register("Records", typeof(ReadOnlyBindableList<WaitListRecord>), typeof(WaitListContent));
		public static readonly DependencyProperty BasedOnGameProperty = DependencyProperty.Register("BasedOnGame", typeof(RingGameHeader), typeof(WaitListContent));
		/// <summary>
		/// Only BasedOnZone, MaximumPlayers and IsTurboMode have change callbacks, so setting
		/// BasedOnGame alone does not refresh the stakes list.
		/// </summary>
		public static readonly DependencyProperty BasedOnZoneProperty = DependencyProperty.Register("BasedOnZone", typeof(RingGameTableHeader), typeof(WaitListContent), new FrameworkPropertyMetadata(OnBasedOnZoneChanged));
		public static readonly DependencyProperty MinPlayersProperty = DependencyProperty.Register("MinPlayers", typeof(ObservableCollection<Int32>), typeof(WaitListContent));
		public static readonly DependencyProperty AvailableStakesProperty = DependencyProperty.Register("AvailableStakes", typeof(BindableList<StakeRecord>), typeof(WaitListContent));
		public static readonly DependencyProperty MaximumPlayersProperty = DependencyProperty.Register("MaximumPlayers", typeof(Int32), typeof(WaitListContent), new FrameworkPropertyMetadata(OnMaximumPlayersChanged));
		public static readonly DependencyProperty IsTurboModeProperty = DependencyProperty.Register("IsTurboMode", typeof(Boolean), typeof(WaitListContent), new FrameworkPropertyMetadata(OnIsTurboModeChanged));
		/// <summary>
		/// Holds the stake choices that pass FilterGames, and is the binding source for
		/// AvailableStakes.
		/// </summary>
		private readonly StakesTable m_StakesTable = new StakesTable();

		#endregion

		#region Constructor

		public WaitListContent()
			: base(new WindowLayoutIdentifier("WaitListContent", true)) {
			// Subscribed before InitializeComponent because loading the XAML ends initialization
			// and raises Initialized, so a later subscription could miss it.
			Initialized += OnInitialized;
			InitializeComponent();
		}

		#endregion

		#region Properties

		public BindableList<StakeRecord> AvailableStakes {
			get { return (BindableList<StakeRecord>)GetValue(AvailableStakesProperty); }
			set { SetValue(AvailableStakesProperty, value); }
		}
		public RingGameHeader BasedOnGame {
			get { return (RingGameHeader)GetValue(BasedOnGameProperty); }
			// Set only from OnBasedOnZoneChanged, taken from the zone's game header.
			protected set { SetValue(BasedOnGameProperty, value); }
		}
		public RingGameTableHeader BasedOnZone {
			get { return (RingGameTableHeader)GetValue(BasedOnZoneProperty); }
			set { SetValue(BasedOnZoneProperty, value); }
		}
		public Boolean IsTurboMode {
			get { return (Boolean)GetValue(IsTurboModeProperty); }
			set { SetValue(IsTurboModeProperty, value); }
		}
		public Int32 MaximumPlayers {
			get { return (Int32)GetValue(MaximumPlayersProperty); }
			set { SetValue(MaximumPlayersProperty, value); }
		}
		public ObservableCollection<Int32> MinPlayers {
			get { return (ObservableCollection<Int32>)GetValue(MinPlayersProperty); }
			set { SetValue(MinPlayersProperty, value); }
		}
		public ReadOnlyBindableList<WaitListRecord> Records {
			get { return (ReadOnlyBindableList<WaitListRecord>)GetValue(RecordsProperty); }
			set { SetValue(RecordsProperty, value); }
		}

		#endregion

		private void BankrollProtectionHyperlink_Click(object sender, RoutedEventArgs e) {
			PokerApplicationCommands.DisplayBankrollProtection.Execute(null, null);
		}
		/// <summary>
		/// A new collection is assigned rather than the old one cleared. With max 0 the loop adds
		/// nothing and the index becomes -1, which leaves no selection.
		/// </summary>
		private void FillMinPlayersCollection(Int32 max) {
			MinPlayers = new ObservableCollection<Int32>();
			for(Int32 i = 0; i < max; i++) {
				MinPlayers.Add(i);
			}
			// Index 4 selects the value 4, because the list holds 0..max-1 in order. Below 5 seats
			// the last index, max-1, is selected instead.
			cmbMinSeatedPlayers.SelectedIndex = Math.Min(4, max - 1);
		}
		/// <summary>
		/// Rebuilds the stake choices inside BeginUpdate/EndUpdate, then preselects the stake of
		/// BasedOnGame.
		/// </summary>
		private void FillStakesCollection() {
			GameList games = ServiceLocator.Get<GameLobby>().Games() as GameList;
			m_StakesTable.BeginUpdate();
			m_StakesTable.Clear();
			// While BasedOnGame is null, FilterGames rejects every game, so only the placeholder
			// below remains.
			m_StakesTable.Update(games, FilterGames);

			// The StakeRecord.Null placeholder keeps the stakes combo from ever being empty.
			if(m_StakesTable.Items.Count == 0)
				m_StakesTable.Items.Add(StakeRecord.Null);

			m_StakesTable.EndUpdate();

			if(BasedOnGame == null)
				return;

			StakeRecord tofind = BasedOnGame.Stakes.ToStakeRecord();
			cmbTableStakes.SelectedItem	= m_StakesTable.Find(tofind.Currency, tofind.Low, tofind.High, tofind.Ante);
		}
		/// <summary>
		/// A game passes only when it is a ring game matching BasedOnGame on currency, limit and
		/// game type, and this dialog on seat count and turbo mode. Submit reuses this same filter
		/// to find a game to wait on.
		/// </summary>
		private Boolean FilterGames(GameHeader obj) {
			if(obj == null || BasedOnGame == null)
				return false;
			if(!(obj is RingGameHeader))
				return false;
			if(((RingGameHeader)obj).Currency != BasedOnGame.Currency)
				return false;
			if(((RingGameHeader)obj).Limit != BasedOnGame.Limit)
				return false;
			if(((RingGameHeader)obj).GameType != BasedOnGame.GameType)
				return false;
			if(((RingGameHeader)obj).MaxSeats != MaximumPlayers)
				return false;
			if(((RingGameHeader)obj).IsTurbo != IsTurboMode)
				return false;
			return true;
		}
		/// <summary>
		/// BasedOnGame is assigned before MaximumPlayers and IsTurboMode because their callbacks
		/// run FillStakesCollection, which filters against BasedOnGame.
		/// </summary>
		private static void OnBasedOnZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(e.NewValue == null)
				return;
			RingGameTableHeader value = (RingGameTableHeader)e.NewValue;

			RingGameHeader header = value.GameHeader as RingGameHeader;
			if(header == null)
				return;

			// For the mixed 6-and-9 game type, the nine-player option is swapped for a four-player
			// one.
			if(header.GameType == PokerGameType.MultipleHoldem6And9) {
				((WaitListContent)d).rdNinePlayers.Visibility = Visibility.Collapsed;
				((WaitListContent)d).rdFourPlayers.Visibility = Visibility.Visible;
			}

			((WaitListContent)d).BasedOnGame		= header;
			((WaitListContent)d).MaximumPlayers		= header.MaxSeats;
			((WaitListContent)d).IsTurboMode		= header.IsTurbo;
			((WaitListContent)d).rdAnyTable.IsEnabled		= (header.MaxSeats>2);
			// At two seats or fewer the any-table choice is disabled and table-only is forced, so
			// Submit takes the single-table branch.
			if(!((WaitListContent)d).rdAnyTable.IsEnabled) {
				((WaitListContent)d).rdTableOnly.IsChecked	= true;
			}
		}
		private void OnInitialized(object sender, EventArgs e) {
			// Table-only is the default mode when the dialog opens.
			rdTableOnly.IsChecked	= true;

			WaitListManager mgr		= TORRILORApplication.Current.GetService<WaitListManager>();
			Records					= mgr.Records;

			// Binding to the table's Items keeps AvailableStakes on whatever collection the stakes
			// table exposes.
			Binding binding			= new Binding("Items")
			{
				Source				= m_StakesTable,
				BindsDirectlyToSource	= true,
			};
			SetBinding(AvailableStakesProperty, binding);

			GameLobby lobby = ServiceLocator.Get<GameLobby>();
			// Starts a bankroll-protection refresh. Its completion handler decides whether the
			// forced-active notice is shown.
			LobbyRequestHandle h = lobby.RefreshBankrollProtectionStatus();
			DebugUtil.AssertNotNull(h);
			h.Completed.RaiseAsync(new UIAction(() => OnLobbyRefreshComplete(h)));
		}
		/// <summary>
		/// Turbo mode is a filter criterion, so the stake choices are rebuilt.
		/// </summary>
		private static void OnIsTurboModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(e.NewValue == null)
				return;
			((WaitListContent)d).FillStakesCollection();
		}
		private void OnLobbyRefreshComplete(LobbyRequestHandle h) {
			// On a failed or missing request the notice keeps its current visibility.
			if(h == null || h.IsError)
				return;
			GameLobby lobby				= ServiceLocator.Get<GameLobby>();
			BankrollProtectionStatus st	= lobby.User.BankrollProtectStatus;
			// The notice is hidden only for Status_Error and shown for every other status.
			textForcedActiveTour.Visibility = st == BankrollProtectionStatus.Status_Error ? Visibility.Collapsed : Visibility.Visible;
		}
		/// <summary>
		/// Seat count drives both the minimum-players range and the stake filter, so both are
		/// rebuilt.
		/// </summary>
		private static void OnMaximumPlayersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(e.NewValue == null)
				return;
			((WaitListContent)d).FillMinPlayersCollection(((WaitListContent)d).MaximumPlayers);
			((WaitListContent)d).FillStakesCollection();
		}

		private void RemoveButton_Click(object sender, RoutedEventArgs e) {
			// With nothing selected in the request list, the click does nothing.
			WaitListRecord rec = lstRequests.SelectedItem as WaitListRecord;
			if(rec == null)
				return;
			WaitListManager mgr = TORRILORApplication.Current.GetService<WaitListManager>();
			mgr.Remove(rec);
		}
		private void RemoveAllButton_Click(object sender, RoutedEventArgs e) {
			WaitListManager mgr = TORRILORApplication.Current.GetService<WaitListManager>();
			mgr.RemoveAll();
		}
		private void SubmitButton_Click(object sender, RoutedEventArgs e) {
			if(BasedOnZone == null)
				return;

			// The delayed enable starts before any check below, so it applies even when the submit
			// then returns early.
			if(sender is SkinButton)
				((SkinButton)sender).BeginDelayedEnable(TimeSpan.FromSeconds(4));

			GameLobby lobby				= ServiceLocator.Get<GameLobby>();
			WaitListManager wlm			= TORRILORApplication.Current.GetService<WaitListManager>();
			IDialogServices ds			= View.GetService<IDialogServices>();
			if(!lobby.IsConnected || !lobby.IsLoggedIn)
				return;

			// With MAX_REQUESTS at 8, an eighth record already blocks a ninth request.
			if(wlm.Records.Count >= MAX_REQUESTS) {
				ds.ShowMessage(new TranslatedText(TranslationId.lblSixRequestsQ), new TranslatedText(TranslationId.mbcMaximumListReached), PMessageBoxButton.OK);
				return;
			}

			// Table-only path: the request is rejected if this zone is already on the list, the
			// user holds a seat there, or the table reports a wait-list position above zero.
			if(rdTableOnly.IsChecked == true) {
				if(wlm.Find(BasedOnZone) != null) {
					ds.ShowMessage(new TranslatedText(TranslationId.lblYouHaveAlready, BasedOnZone.Title), new TranslatedText(TranslationId.mbcWaitingListConfirmation), PMessageBoxButton.OK);
					return;
				}

				// The seat and position checks run only when GameManager knows this zone.
				// Otherwise the request goes straight to the manager.
				PokerTableZone zone = ServiceLocator.Get<GameManager>().Find(BasedOnZone) as PokerTableZone;
				if(zone != null) {
					if(zone.IsSeatAssigned) {
						ds.ShowMessage(new TranslatedText(TranslationId.lblYouAreAlready, BasedOnZone.Title), new TranslatedText(TranslationId.mbcWaitingListConfirmation), PMessageBoxButton.OK);
						return;
					}

					if(zone.TableState.WaitListPosition>0) {
						ds.ShowMessage(new TranslatedText(TranslationId.lblThisTableAlreadyWaitListRequest, BasedOnZone.Title), new TranslatedText(TranslationId.mbcWaitingListConfirmation), PMessageBoxButton.OK);
                        return;
					}
				}

				RingGameWaitListParams param	= new RingGameWaitListParams
				{
					Title						= BasedOnZone.GameHeader.Title
				};
				wlm.Add(BasedOnZone.GameHeader, BasedOnZone, param);
			} else {
				// Next-available path: the request is built from this dialog's settings rather
				// than from one table.
				if(BasedOnGame == null)
					return;
				StakeRecord stake = StakeRecord.Null;
				if(cmbTableStakes.SelectedItem is StakeRecord)
					stake	= (StakeRecord)cmbTableStakes.SelectedItem;

				RingGameWaitListParams param	= new RingGameWaitListParams
				{
					Title						= "Next Available",
					GameType					= BasedOnGame.GameType,
					LimitType					= BasedOnGame.Limit,
					MaxPlayers					= MaximumPlayers,
					IsTurboGameMode				= IsTurboMode,
					StakeRecord					= stake,
					MinSeatedPlayers			= (Int32)cmbMinSeatedPlayers.SelectedItem,
					WillStartNewTable			= true,
				};

				GameList list				= lobby.Games() as GameList;
				RingGameHeader header		= null;

				// Keeps the last game in lobby order that passes FilterGames and has the selected
				// stake. For example, if the third and seventh games both match, the seventh is
				// used.
				for(Int32 i = 0; i<list.Count; i++) {
					if(FilterGames(list[i]) == true) {
						RingGameHeader hdr	= list[i] as RingGameHeader;
						if(hdr != null && hdr.Stakes.ToStakeRecord()==param.StakeRecord) {
							header			= hdr;
						}
					}
				}
				// If no listed game matches, nothing is added and the user is told no tables are
				// available.
				if(header == null) {
					ds.ShowMessage(new TranslatedText(TranslationId.mbcNoTablesAvailble), new TranslatedText(TranslationId.mbcWaitingListConfirmation), PMessageBoxButton.OK);
					return;
				}

				// A null zone marks the request as any matching table, unlike the table-only Add
				// above.
				wlm.Add(header, null, param);
			}
		}
	}
}
