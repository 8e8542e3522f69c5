/*
 * Fills the prize tab's two lists: the static prize schedule from the tournament zone and, for
 * tournaments with dynamic payouts, a payout schedule kept by the GameLobby service under the
 * tournament's DynamicPSID. Each list shows a loading indicator only while a request for missing
 * data is running.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Lobby;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Service;
using TORRILOR.Util;
using CommonUI.Controls;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;

namespace PokerClient.UI.GameViews.TournamentLobbyTabs
{
	/// <summary>Interaction logic for PrizesTab.xaml</summary>
	public partial class PrizesTab : TournamentLobbyTab
	{
		public PrizesTab()
		{
			InitializeComponent();
		}

		#region Overrides

		/// <summary>
		/// <see cref="TournamentLobbyTab.UpdateDataSections()"/>
		/// </summary>
		/// <remarks>
		/// 静的プライズスケジュールとダイナミックプライズスケジュールの更新
		/// </remarks>
		protected override void UpdateDataSections()
		{
			if ( Zone == null || Zone.Tournament == null )
				return;

			if ( !IsVisible )
				return;

			Zone.EnableDataSections(TournamentLobbyZone.DataSections.Payouts);

			// Request payouts if none exist, the set is empty or it has never been updated;
			// otherwise hide the indicator.
			if ( Zone.Tournament.Payouts == null || Zone.Tournament.Payouts.IsEmpty || Zone.Tournament.Payouts.UpdateCount < 1 ) {
				LobbyRequestHandle handle = Zone.RefreshPayouts();
				lsvStaticPrizeSchedule.DisplayLoadingIndicator(true , handle.Completed , TranslatedText.Empty);
			} else {
				lsvStaticPrizeSchedule.DisplayLoadingIndicator(false , null , TranslatedText.Empty);
			}

			if ( Zone.Tournament.IsDynamicPayouts ) {
				GameLobby l = ServiceLocator.Get<GameLobby>();
				// Without the GameLobby service, the dynamic schedule and the lobby's
				// DynamicPayout are left unchanged.
				if ( l == null ) return;

				var dymPayout = l.GetDynamicPayout(Zone.Tournament.DynamicPSID);

				if (dymPayout == null || dymPayout.Count == 0) {
					LobbyRequestHandle handle = l.RefreshDynamicPayouts(Zone.Tournament.DynamicPSID);
					lsvPayoutSchedule.DisplayLoadingIndicator(true , handle.Completed , TranslatedText.Empty);
				} else {
					lsvPayoutSchedule.DisplayLoadingIndicator(false , null , TranslatedText.Empty);
				}

				TournamentLobby lbby = this.DataContext as TournamentLobby;
				// Only an already cached payout is shown: it is stored on the lobby, and the level
				// matching the current registered player count is selected.
				if (lbby != null && lbby.Tournament != null && dymPayout != null) {
					lbby.DynamicPayout = dymPayout;
					lsvPayoutSchedule.SelectedItem = dymPayout.GetCurrentLevel(lbby.Tournament.RegisteredPlayers);
				}
			}
		}

		#endregion

		private void lsvPayoutSchedule_SelectionChanged(object sender , SelectionChangedEventArgs e)
		{
			// Each newly selected dynamic payout level is refreshed.
			var dpy = lsvPayoutSchedule.SelectedItem as DynamicPayoutLevel;
			if (dpy != null) {
				ServiceLocator.Get<GameLobby>();
				dpy.Refresh();
			}
		}
	}
}
