namespace PokerClient.UI.Dialogs.Content
{
    using System.Windows;
    using System.Windows.Markup;

    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Localization;
    using TORRILOR.Util;
    using TORRILOR.View;

    using CommonUI.Dialogs.Content;

    /// <summary>
    /// Interaction logic for GoldCardTournamentWinContent.xaml
    /// </summary>
    public partial class GoldCardTournamentWinContent : DialogContentBase
    {
        /// <summary>
        /// Identifies the TournamentHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty TournamentHeaderProperty = DependencyProperty.Register("TournamentHeader", typeof(TournamentHeader), typeof(GoldCardTournamentWinContent), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="GoldCardTournamentWinContent"/> class. Initializes an instance of the GoldCardTournamentWinContent class.
        /// </summary>
        public GoldCardTournamentWinContent()
        {
            //// Call InitializeComponent
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets TournamentHeader.
        /// </summary>
        public TournamentHeader TournamentHeader
        {
            get
            {
                return (TournamentHeader)this.GetValue(TournamentHeaderProperty);
            }

            set
            {
                this.SetValue(TournamentHeaderProperty, value);
            }
        }
    }
}
