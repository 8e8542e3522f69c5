/*
 * Dialog content that exposes a poker table zone through the Table dependency property, so the
 * dialog can use it as a binding source.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Poker.Zones;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    public partial class RealTimeTournamentInfoContent : DialogContentBase
    {
        /// <summary>
        /// Registered without metadata, so Table is null until a caller assigns it.
        /// </summary>
        public static readonly DependencyProperty TableProperty = DependencyProperty.Register("Table", typeof(PokerTableZone), typeof(RealTimeTournamentInfoContent));

        public PokerTableZone Table
        {
            get { return (PokerTableZone)GetValue(TableProperty); }
            set { SetValue(TableProperty, value); }
        }

        public RealTimeTournamentInfoContent()
        {
            InitializeComponent();
        }
    }
}
