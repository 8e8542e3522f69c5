/*
 * Turns bound values into a card image asset ID by asking a Deck. It accepts three input shapes,
 * checked in this order: a Suit, Rank and Deck; a Card and Deck; or a lone Deck. A null Deck is
 * replaced by the skin's "DeckRegular" deck, and a deck whose Size is None is switched to Full
 * before a valid card is looked up. Conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TORRILOR.Game.Common;

namespace PokerClient.UI.Controls
{
    public class CardImageConverter : IMultiValueConverter
    {
        #region Ctor

        public CardImageConverter()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Accepts only the four named suits; Unknown or any other value is rejected.
        /// </summary>
        private bool IsValidSuit(Suit suit)
        {
            switch (suit)
            {
                case Suit.Clubs:
                case Suit.Diamonds:
                case Suit.Hearts:
                case Suit.Spades:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Rejects only Unknown and Invalid, so every other Rank value counts as valid, including
        /// numbers outside the named members.
        /// </summary>
        private bool IsValidRank(Rank rank)
        {
            switch (rank)
            {
                case Rank.Unknown:
                case Rank.Invalid:
                    return false;

                default:
                    return true;
            }
        }

        #endregion

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null)
            {
                // Values[0] and values[1] are type-checked, but values[2] is cast directly, so a
                // third value that is neither null nor a Deck makes the cast throw.
                if (values.Length >= 3 && values[0] is Suit && values[1] is Rank)
                {                    
                    Suit suit = (Suit)values[0];
                    Rank rank = (Rank)values[1];
                    Deck deck = (Deck)values[2];

                    if (deck == null)
                    {
                        deck = TORRILOR.Skinning.Skin.Current.GetValue<Deck>("DeckRegular", null);
                    }
                    
                    // This writes to the Deck object itself, so the Full size stays on it for
                    // later conversions that use the same instance.
                    if (deck.Size == DeckSize.None && IsValidSuit(suit) && IsValidRank(rank))
                    {
                        // Fix for cards that are not valid but are not the backs either
                        deck.Size = DeckSize.Full;
                    }

                    return deck.GetImageAssetID(suit, rank);
                }
                else if (values.Length >= 2 && values[0] is Card)
                {
                    Card card = (Card)values[0];
                    Deck deck = (Deck)values[1];

                    if (deck == null)
                    {
                        deck = TORRILOR.Skinning.Skin.Current.GetValue<Deck>("DeckRegular", null);
                    }

                    if (deck.Size == DeckSize.None && card.IsValid)
                    {
                        // Fix for cards that are not valid but are not the backs either
                        deck.Size = DeckSize.Full;
                    }

                    return deck.GetImageAssetID(card.Suit, card.Rank);
                }

                else if (values.Length == 1)
                {
                    // With only a Deck, the image is looked up with Suit.Unknown and Rank.Unknown,
                    // and the deck's Size is left unchanged.
                    Deck deck = (Deck)values[0];

                    if (deck == null)
                    {
                        deck = TORRILOR.Skinning.Skin.Current.GetValue<Deck>("DeckRegular", null);
                    }

                    return deck.GetImageAssetID(Suit.Unknown, Rank.Unknown);
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
