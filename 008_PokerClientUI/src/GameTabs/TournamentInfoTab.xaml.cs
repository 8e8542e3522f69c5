/*
 * Tournament information tab that shows itself only while the assigned table zone is a tournament
 * table.
 */
using System.Windows.Controls;
using TORRILOR.Game.Poker;
using System.Windows;
using CommonUI.Controls;
using TORRILOR.Game.Poker.Zones;

namespace PokerClient.UI.GameTabs
{
    /// <summary>
    /// Interaction logic for TournamentInfoTab.xaml
    /// </summary>
    public partial class TournamentInfoTab
    {
        public TournamentInfoTab()
        {
            InitializeComponent();
        }

        protected override void SetTable(PokerTableZone zone)
        {
            base.SetTable(zone);

            // Hidden rather than Collapsed, so the tab still keeps its layout space when the table
            // is not a tournament table.
            Visibility = zone is TournamentTableZone ?
                Visibility.Visible : Visibility.Hidden;
        }
    }
}
