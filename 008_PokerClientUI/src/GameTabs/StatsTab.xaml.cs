/*
 * Code-behind for the statistics game tab. It wires the PlayerResetStats command to clearing the
 * tab's GameStats. When a table is assigned, it hides the first three columns of both the mini and
 * normal grids for Seven Card Stud Hi-Lo games.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TORRILOR.Util;

using TORRILOR.Game;

using TORRILOR.Model;

using TORRILOR.Game.Poker.Zones;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Headers;

namespace PokerClient.UI.GameTabs
{
    /// <summary>
    /// Interaction logic for StatsTab.xaml
    /// </summary>
    public partial class StatsTab : BaseGameTab
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatsTab"/> class.
        /// </summary>
        public StatsTab()
        {
            this.InitializeComponent();

            this.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.PlayerResetStats, this.ExecutePlayerResetStats));
        }
        #endregion // Constructors

        #region Methods

        /// <summary>
        /// base.SetTable runs first, so the base tab's own table handling is done before the
        /// columns are adjusted; a null zone only goes to the base call.
        /// </summary>
        protected override void SetTable( PokerTableZone zone )
        {
            base.SetTable( zone );
            if (zone != null)
            {
                if (zone.PokerController.CurrentPokerGameType == TORRILOR.Game.Poker.PokerGameType.SevenCardStudHiLo)
                {
                    // A width of zero collapses each column; for every other game type, the
                    // columns keep the widths they already have.
                    this.grdMiniView.ColumnDefinitions[0].Width = new GridLength(0);
                    this.grdMiniView.ColumnDefinitions[1].Width = new GridLength(0);
                    this.grdMiniView.ColumnDefinitions[2].Width = new GridLength(0);
                    this.grdNormalView.ColumnDefinitions[0].Width = new GridLength(0);
                    this.grdNormalView.ColumnDefinitions[1].Width = new GridLength(0);
                    this.grdNormalView.ColumnDefinitions[2].Width = new GridLength(0);
                }
            }
        }
        private void ExecutePlayerResetStats(object sender, ExecutedRoutedEventArgs e)
        {         
            // The assertion flags a missing GameStats during debugging, and the check below still
            // stops Reset from running on null.
            DebugUtil.AssertNotNull(this.GameStats);
            if (this.GameStats == null)
            {
                return;
            }
            this.GameStats.Reset();
        }
        #endregion // Methods
    }
}
