/*
 * Shows tournament rules grouped by Group and blind levels grouped by Round. On each data-section
 * update, with a zone present and the control visible, it enables the zone's extended and rounds
 * sections, hides the blinded column for heads-up games, and either requests rounds behind a
 * loading indicator or hides that indicator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using TORRILOR;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Util;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Zones;
using CommonUI.Controls;

namespace PokerClient.UI.GameViews.TournamentLobbyTabs
{
	/// <summary>
	/// Displays information about a poker tournament.
	/// </summary>
	public partial class InfoTab : TournamentLobbyTab
	{
		public InfoTab()
		{
			this.InitializeComponent();
		}

		///////////////////////////////////////////////////////////////////////

		#region Private Methods

		///////////////////////////////////////////////////////////////////////

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Grouping is set only at run time, not in the designer.
			if(DesignMode.IsDesignMode)
				return;

			// Clearing before adding keeps a repeated Loaded event from stacking a second
			// grouping.
			this.lsvTournamentRules.Items.GroupDescriptions.Clear();
			this.lsvTournamentRules.Items.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

			this.lsvBlinds.Items.GroupDescriptions.Clear();
			this.lsvBlinds.Items.GroupDescriptions.Add(new PropertyGroupDescription("Round"));
		}

		///////////////////////////////////////////////////////////////////////

		protected override void UpdateDataSections()
        {
			if(this.Zone == null)
				return;

			// A hidden tab requests nothing, so the update goes on only while the control is
			// shown.
			if(! this.IsVisible)
				return;

			// Here we could do hide/show stuff based on game type, which we can find
			// at this.Zone.Tournament.GameType.
            this.Zone.EnableDataSections( TournamentLobbyZone.DataSections.Extended | TournamentLobbyZone.DataSections.Rounds );

			if(this.Zone.Tournament.GameType == PokerGameType.HeadsUp)
			{
				DataGridViewColumn blindedColumn = this.lsvBlinds.FindName( "blindedColumn" ) as DataGridViewColumn;
				blindedColumn.IsVisible = false;
			}

			// Rounds count as missing when empty or never updated, and the loading indicator then
			// stays up until the request handle's Completed signal.
			if(this.Zone.Tournament.Rounds.IsEmpty || this.Zone.Tournament.Rounds.UpdateCount < 1)
			{
				// Request the round information..
				LobbyRequestHandle requestHandle = this.Zone.RefreshRounds();

				// Display a loading indicator until the request is completed
				this.lsvBlinds.DisplayLoadingIndicator( true, requestHandle.Completed, TranslatedText.Empty );
			}
			else
			{
				this.lsvBlinds.DisplayLoadingIndicator( false, null, TranslatedText.Empty );
			}
		}

		#endregion
	}
}
