using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Shows one card in a deck's images (the deck's back when the card is null or unknown; the
    /// skin's regular deck when no deck is set).
    /// </summary>
    public class CardCtrl : Control
    {
        /// <summary>
        /// The card shown.
        /// </summary>
        public static readonly DependencyProperty CardProperty = DependencyProperty.Register(
            "Card", typeof(Card), typeof(CardCtrl));

        /// <summary>
        /// The deck whose images are used.
        /// </summary>
        public static readonly DependencyProperty DeckProperty = DependencyProperty.Register(
            "Deck", typeof(Deck), typeof(CardCtrl));

        static CardCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CardCtrl), new FrameworkPropertyMetadata(typeof(CardCtrl)));
        }

        /// <summary>
        /// Gets or sets the card shown.
        /// </summary>
        public Card Card
        {
            get { return (Card)GetValue(CardProperty); }
            set { SetValue(CardProperty, value); }
        }

        /// <summary>
        /// Gets or sets the deck whose images are used.
        /// </summary>
        public Deck Deck
        {
            get { return (Deck)GetValue(DeckProperty); }
            set { SetValue(DeckProperty, value); }
        }
    }
}
