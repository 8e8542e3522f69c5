using System;
using System.Text;
using TORRILOR.Util;
using TORRILOR.Game.Common;

namespace TORRILOR.Model
{
    /// <summary>
    /// Gold card details
    /// </summary>
    public class GoldCard : BindableObject
    {
        /// <summary>
        /// Used amount
        /// </summary>
        private int m_Used = 0;

        /// <summary>
        /// Base year for the Series number, added to Deck.
        /// </summary>
        private const int SERIESSTART = 2005;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GoldCard()
            : base()
        {
            this.Quantity = 0;
            this.Deck = 0;
            this.Card = new Card(Rank.Unknown, Suit.Unknown);
        }

        /// <summary>
        /// Constructor to user supplied values
        /// </summary>
        /// <param name="quantity"></param>
        /// <param name="card"></param>
        /// <param name="deck"></param>
        public GoldCard(int quantity, Card card, int deck)
            : base()
        {
            this.Quantity = quantity;
            this.Card = card;
            this.Deck = deck;
        }

        /// <summary>
        /// Card quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Card
        /// </summary>
        public Card Card { get; set; }

        /// <summary>
        /// Deck in which this card applies 0..3 starting Mar 2006
        /// </summary>
        public int Deck { get; set; }

        public int Series
        {
            // Deck 0 stays 0 rather than becoming 2005; for example Deck 2 gives Series 2007.
            get
            {
                if (Deck != 0)
                    return SERIESSTART + Deck;

                return Deck;
            }
        }

        /// <summary>
        /// Cards already used in a game
        /// </summary>
        public int Used
        {
            get { return m_Used; }
            set
            {
                m_Used = value;
                this.RaisePropertyChanged("Used");
            }
        }

        /// <summary>
        /// Method to build the gold card based on the lobby string provided
        /// </summary>
        /// <param name="lobbyString"></param>
        /// <returns></returns>
        public static GoldCard Parse(string lobbyString)
        {
            try
            {
                GoldCard goldcard = new GoldCard();

                if (lobbyString.Equals(string.Empty))
                {
                    return goldcard;
                }

                if (lobbyString.IndexOf('x') >= 0)
                {
                    goldcard.Quantity = int.Parse(lobbyString.Substring(0, lobbyString.IndexOf('x')));
                    goldcard.Card = Card.Parse(lobbyString.Substring(lobbyString.IndexOf('x') + 1, 2));
                }
                else
                {
                    goldcard.Quantity = 1;
                    goldcard.Card = Card.Parse(lobbyString.Substring(0, 2));
                }

                if (lobbyString.IndexOf('D') >= 0)
                {
                    // Counts from the 'x': IndexOf('x') + 1 skips past it, + 2 skips the card and
                    // + 1 skips the 'D'. Without an 'x', IndexOf gives -1, so "AsD2" starts at
                    // index 2, which is the 'D', and int.Parse fails, so the empty card is
                    // returned.
                    goldcard.Deck = int.Parse(lobbyString.Substring(lobbyString.IndexOf('x') + 1 + 2 + 1).Trim());
                }
                else
                {
                    goldcard.Deck = 0;
                }

                return goldcard;
            }
            catch
            {
                return new GoldCard();
            }
        }

        /// <summary>
        /// Returns a server formatted string
        /// </summary>
        public string ServerString
        {
            get
            {
                return this.ToServerString();
            }
        }
        /// <summary>
        /// Returns a formatted string that is compatible with the server gold card format.
        /// </summary>
        public string ToServerString()
        {
            return this.ToServerString(false);
        }

        /// <summary>
        /// Returns a formatted string that is compatible with the server gold card format.
        /// </summary>
        public string ToServerString(bool includeAnySeries)
        {
            StringBuilder goldStringBuilder = new StringBuilder();

            // indicate quantity
            goldStringBuilder.AppendFormat("{0}x", Quantity);

            // cards
            goldStringBuilder.AppendFormat("{0}", Card.ToString());

            // has it got a deck??
            if (Deck > 0 | includeAnySeries) // new series are encoded as D1..D4
            {
                goldStringBuilder.AppendFormat("D{0}", Deck);
            }

            return goldStringBuilder.ToString();
        }

        /// <summary>
        /// Higher decks sort lower. Each deck step is worth 100000, each rank step 1000 (2 low, A
        /// high), and the suit adds 50 for 's' down to 10 for 'a'. For example, "As" in deck 0
        /// gives 10000000 + 12000 + 50 = 10012050. A card string that is not 2 characters, or that
        /// equals "Xx", gives -1.
        /// </summary>
        public int SortingValue
        {
            get
            {
                string cardStr = Card.ToString();
                if (cardStr.Length != 2 || cardStr == "Xx")
                    return -1;
                var sortValue = (100 - Deck) * 100000;
                char rank = cardStr[0]; // Ace, king, queeen etc
                char suit;
                for (int i = 0; i < "23456789TJQKA".Length; ++i)
                {
                    if (rank == "23456789TJQKA"[i])
                    {
                        sortValue += 1000 * i;
                        break;
                    }
                }

                suit = cardStr[1];
                for (int i = 0; i < "shdca".Length; ++i)
                {
                    if (suit == "shdca"[i])
                    {
                        sortValue += 10 * ("shdca".Length - i);
                        break;
                    }
                }

                return sortValue;
            }
        }

        /// <summary>
        /// Returns a user safe string.
        /// </summary>
        public string ToString(bool compactFormat)
        {
            StringBuilder goldStringBuilder = new StringBuilder();

            if (!compactFormat)
            {
                // indicate quantity
                goldStringBuilder.AppendFormat("{0} x {1}", Quantity, Card);

                // has it got a series tag
                if (Deck != 0)
                {
                    goldStringBuilder.AppendFormat(" ({0})", Series);
                }

                // add plural "card" indicator
                goldStringBuilder.AppendFormat(" {0}", FormatUtil.PluralGoldCard(Quantity));
            }
            else
            {
                // indicate quantity
                if (Quantity == 1)
                {
                    goldStringBuilder.Append(Card);
                }
                else
                {
                    goldStringBuilder.AppendFormat("{0}x{1}", Quantity, Card);
                }

                // has it got a series tag
                if (Deck != 0)
                {
                    goldStringBuilder.AppendFormat(" ({0})", Series);
                }
            }
            return goldStringBuilder.ToString();
        }

        /// <summary>
        /// Returns a user safe string.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(false);
        }

        /// <summary>
        /// Override object.Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // if obj is null then .Equals is bust to start with!!!!!
            if (obj == null)
            {
                return false;
            }

            // handle ref equalness
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // just a paranoia check
            if (obj.GetType() != typeof(GoldCard))
            {
               return false;
            }

            return this.Equals((GoldCard)obj);
        }

        /// <summary>
        /// Override Equals
        /// </summary>
        public bool Equals(GoldCard other)
        {
            // if obj is null then .Equals is bust to start with!!!!!
            if (other == null)
            {
                return false;
            }

            // handle ref equalness
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // does the gold card match?
            return (other.Quantity == this.Quantity && this.Card.Equals(other.Card) && other.Deck == this.Deck);
        }

        /// <summary>
        /// Override GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            return (((Quantity * 397) ^ (Card != null ? Card.GetHashCode() : 0)) * 397) ^ Deck;
        }
    }
}
