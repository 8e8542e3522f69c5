using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORRILOR.Game.Poker.Zones;

namespace PokerClient.UI.GameViews.TournamentLobbyTabs
{
    /// <summary>
    /// Base of the tournament lobby's tabs. Its DataContext is the <see cref="TournamentLobby"/>;
    /// the tab asks the lobby's zone for the data sections it shows whenever it becomes visible or
    /// the zone changes.
    /// </summary>
    public class TournamentLobbyTab : UserControl
    {
        /// <summary>
        /// Follows the Zone of the tournament lobby the tab belongs to.
        /// </summary>
        private static readonly DependencyProperty SourceZoneProperty = DependencyProperty.Register(
            "SourceZone", typeof(object), typeof(TournamentLobbyTab),
            new FrameworkPropertyMetadata(null, OnSourceZoneChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="TournamentLobbyTab"/> class.
        /// </summary>
        public TournamentLobbyTab()
        {
            SetBinding(SourceZoneProperty, new Binding("Zone"));
            IsVisibleChanged += (s, e) => UpdateDataSections();
        }

        /// <summary>
        /// Gets the zone of the tournament lobby, or null before it is attached.
        /// </summary>
        public TournamentLobbyZone Zone
        {
            get
            {
                TournamentLobby lobby = DataContext as TournamentLobby;
                return lobby != null ? lobby.Zone as TournamentLobbyZone : null;
            }
        }

        /// <summary>
        /// Enables and refreshes the zone's data sections the tab shows. Does nothing here.
        /// </summary>
        protected virtual void UpdateDataSections()
        {
        }

        private static void OnSourceZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TournamentLobbyTab)d).UpdateDataSections();
        }
    }
}
