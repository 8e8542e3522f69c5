using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Util.Collections;
using TORRILOR.View;

namespace PokerClient.UI.GameTabs
{
    /// <summary>
    /// Base of the tabs under a table (chat, statistics, notes, tournament info). The table comes
    /// from the hosting game window's active view (its DataContext), and the view size is inherited
    /// from the panel that hosts the tabs.
    /// </summary>
    public class BaseGameTab : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Size the hosting panel shows the tabs at; inherited down the element tree.
        /// </summary>
        public static readonly DependencyProperty ViewSizeProperty = DependencyProperty.RegisterAttached(
            "ViewSize", typeof(GameViewSize), typeof(BaseGameTab),
            new FrameworkPropertyMetadata(GameViewSize.Normal, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The players of the table.
        /// </summary>
        public static readonly DependencyProperty PlayersListProperty = DependencyProperty.Register(
            "PlayersList", typeof(BindableList<PokerPlayer>), typeof(BaseGameTab));

        /// <summary>
        /// The statistics of the table's game.
        /// </summary>
        public static readonly DependencyProperty GameStatsProperty = DependencyProperty.Register(
            "GameStats", typeof(PokerGameStats), typeof(BaseGameTab));

        /// <summary>
        /// Follows the zone of the active view of the window whose DataContext the tab inherits.
        /// </summary>
        private static readonly DependencyProperty SourceZoneProperty = DependencyProperty.Register(
            "SourceZone", typeof(object), typeof(BaseGameTab),
            new FrameworkPropertyMetadata(null, OnSourceZoneChanged));

        #endregion

        private PokerTableZone m_Table;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGameTab"/> class.
        /// </summary>
        public BaseGameTab()
        {
            SetBinding(SourceZoneProperty, new Binding("ActiveView.Zone"));
        }

        #region Properties

        /// <summary>
        /// Gets the table the tab shows.
        /// </summary>
        public PokerTableZone Table
        {
            get { return m_Table; }
        }

        /// <summary>
        /// Gets the players of the table.
        /// </summary>
        public BindableList<PokerPlayer> PlayersList
        {
            get { return (BindableList<PokerPlayer>)GetValue(PlayersListProperty); }
        }

        /// <summary>
        /// Gets the statistics of the table's game.
        /// </summary>
        public PokerGameStats GameStats
        {
            get { return (PokerGameStats)GetValue(GameStatsProperty); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the view size of an element.
        /// </summary>
        public static GameViewSize GetViewSize(DependencyObject element)
        {
            return (GameViewSize)element.GetValue(ViewSizeProperty);
        }

        /// <summary>
        /// Sets the view size of an element and of the tabs under it.
        /// </summary>
        public static void SetViewSize(DependencyObject element, GameViewSize value)
        {
            element.SetValue(ViewSizeProperty, value);
        }

        /// <summary>
        /// Shows the given table (null: none).
        /// </summary>
        protected virtual void SetTable(PokerTableZone zone)
        {
            m_Table = zone;
            SetValue(PlayersListProperty, zone != null ? zone.PlayersList : null);
            SetValue(GameStatsProperty, zone != null ? zone.GameStats : null);
        }

        private static void OnSourceZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseGameTab)d).SetTable(e.NewValue as PokerTableZone);
        }

        #endregion
    }
}
