namespace TORRILOR.Game.Common
{
    using System;
    using System.Windows;
    using TORRILOR.Localization;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;

    /// <summary>
    /// Represents a set of cards.
    /// </summary>
    public class CardCollection
        : BindableCollection
    {
        private Card[] m_Cards;

        private readonly WeakEvent m_CardsChangedEvent = new WeakEvent();

        internal static readonly BindableObjectProperty
            s_ValidCardCountProperty = BindableObjectProperty.Create(
            "ValidCardCount");

        internal static readonly BindableObjectProperty
            s_IsValidProperty = BindableObjectProperty.Create(
            "IsValid");

        internal static readonly BindableObjectProperty
            s_ContainsFaceDownCardProperty = BindableObjectProperty.Create(
            "ContainsFaceDownCard");

        internal static readonly BindableObjectProperty
            s_ContainsFaceUpCardProperty = BindableObjectProperty.Create(
            "ContainsFaceUpCard");

        public static readonly CardCollection PreviewFaceUpCards =
            new CardCollection("Ad 3h Kc 8s", 5);

        public event EventHandler<EventArgs> CardsChanged
        {
            add { m_CardsChangedEvent.Add(value); }
            remove { m_CardsChangedEvent.Remove(value); }
        }

        public CardCollection(int size)
            : this(string.Empty, size)
        {
        }

        /// <summary>
        /// Every slot is filled with an Unknown card owned by this collection before parsing, so
        /// slots not named in the string stay present but invalid.
        /// </summary>
        public CardCollection(string cards, int size)
        {
            m_Cards = new Card[size];
            for (int i = 0; i < size; ++i)
            {
                m_Cards[i] = new Card(Rank.Unknown, Suit.Unknown);
                m_Cards[i].Owner = this;
            }

            Set(cards);
        }

        public string AsString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Number of cards in this CardCollection, including invalid cards.
        /// The valid card count, which does not include invalid cards, can be
        /// accessed through the property ValidCardCount.
        /// </summary>
        public int Count
        {
            get { return m_Cards.Length; }
        }

        public int ValidCardCount
        {
            get
            {
                int validCardCount = 0;
                for (int i = 0; i < m_Cards.Length; ++i)
                {
                    if (m_Cards[i].IsValid)
                        ++validCardCount;
                }
                return validCardCount;
            }
        }

        /// <summary>
        /// True when at least one card is valid, not when all are; an all-Unknown collection is
        /// invalid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                for (int i = 0; i < m_Cards.Length; ++i)
                {
                    if (m_Cards[i].IsValid)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Retrieves and modifies the indexed card at the specified index.
        /// </summary>
        public Card this[int index]
        {
            // The setter replaces the slot without setting Owner and raises no change
            // notification.
            get { return m_Cards[index]; }
            set { m_Cards[index] = value; }
        }

        /// <summary>
        /// Resets every slot to Unknown and clears the winning-hand mark, then notifies listeners
        /// even if nothing changed.
        /// </summary>
        public void Clear(bool isDealt)
        {
            for (int i = 0; i < m_Cards.Length; ++i)
            {
                m_Cards[i].IsDealt = isDealt;
                m_Cards[i].IsPartOfWinningHand = null;
                m_Cards[i].SetValue(Rank.Unknown, Suit.Unknown);
            }

            RaisePropertyChanged(s_ValidCardCountProperty);
            m_CardsChangedEvent.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// True if the collection contains face down cards.
        /// </summary>
        public bool ContainsFaceDownCard
        {
            get
            {
                for (int i = 0; i < m_Cards.Length; ++i)
                {
                    if (m_Cards[i].IsValid && m_Cards[i].IsFaceDown)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True if the collection contains face up cards.
        /// </summary>
        public bool ContainsFaceUpCard
        {
            get
            {
                for (int i = 0; i < m_Cards.Length; ++i)
                {
                    if (m_Cards[i].IsValid && m_Cards[i].IsFaceUp)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Factory function for creating cards from a string.
        /// The cards are separated by spaces, for example "Ad 3h Kc 8s".
        /// </summary>
        public static CardCollection Parse(string cards, int size)
        {
            return new CardCollection(cards, size);
        }

        /// <summary>
        /// Sets the cards from a space separated string. Cards that are not
        /// given in the string are set into an unknown state.
        /// </summary>
        public void Set(string cards)
        {
            // A string with more cards than the collection size throws IndexOutOfRangeException;
            // two adjacent spaces yield an empty token that is still passed to SetValue and uses
            // up a slot.
            int i = 0;

            // Trimming first keeps leading or trailing spaces from producing empty tokens.
            cards = cards.Trim();

            if (cards != string.Empty)
            {
                foreach (string card in cards.Split(' '))
                {
                    m_Cards[i].SetValue(card);
                    ++i;
                }
            }

            // Pads the remaining slots with Unknown so a shorter string clears older cards.
            for (; i < m_Cards.Length; ++i)
                m_Cards[i].SetValue(Rank.Unknown, Suit.Unknown);

            RaisePropertyChanged(s_ValidCardCountProperty);
            m_CardsChangedEvent.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the cards of another collection of the same size.
        /// </summary>
        public void Set(CardCollection cards, bool isDealt)
        {
            // Sizes must match because cards are copied slot by slot.
            if (m_Cards.Length != cards.m_Cards.Length)
                throw new InvalidOperationException();
            // A source with no valid cards clears this one instead of copying Unknown values.
            if (!cards.IsValid)
            {
                Clear(isDealt);
                return;
            }
            // Only rank, suit and the dealt flag are copied; IsPartOfWinningHand keeps its
            // previous value.
            for (int i = 0; i < m_Cards.Length; ++i)
            {
                m_Cards[i].SetValue(cards.m_Cards[i].Rank, cards.m_Cards[i].Suit);
                m_Cards[i].IsDealt = isDealt;
            }

            RaisePropertyChanged(s_ValidCardCountProperty);
            m_CardsChangedEvent.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invalid cards are skipped, so "Ad ?? Kc" style gaps collapse, e.g. slots Ad, Unknown, Kc
        /// give "Ad Kc".
        /// </summary>
        public override string ToString ()
        {
            string cards = string.Empty;
            foreach(Card card in m_Cards)
            {
                if(card.IsValid)
                    cards += card.ToString() + " "; 
            }
            return cards.TrimEnd();
        }

        public override System.Collections.IEnumerator GetEnumerator ()
        {
            return m_Cards.GetEnumerator();
        }
    }

    /// <summary>
    /// Builds the localized description of the strength of a hand.
    /// </summary>
    public static class HandInfo
    {
        /// <summary>
        /// Builds the kicker phrase from p[ind] to the end of the array. Returns a single space,
        /// not an empty string, when there are no kickers, so the outer text keeps its spacing.
        /// </summary>
        static string Kickers (string[] p, int ind)
        {
            string n = " ";
            int i = ind;

            if(p.Length - 1 >= i)//If the array index of the Kicker is valid,
            {
                string k = Card.Parse(p[ind]).CardRankToString(false).ToString();//Get the Kicker's Rank.
                i++;//Check if there is another Kicker.
                if(i <= p.Length - 1)//If there is
                {
                    // Joins the ranks with ", ", e.g. kickers K, 9, 4 become "King, 9, 4" before
                    // translation.
                    for(int j = i; j <= p.Length - 1; j ++)//For every Kicker left,
                        k += ", " + (string)Card.Parse(p[j]).CardRankToString(false);//Add its Rank to the string.  
                    //The Hand for x has 'Y, Z and W' kickers.
                    n = Translator.Translate(TranslationId.HandStrength_MultiKicker, k);
                }
                else
                {
                    //The Hand for x has a 'Y' kicker.
                    n = Translator.Translate(TranslationId.HandStrength_SingleKicker, k);
                }
            }
            return n;
        }
        /// <summary>
        /// p[ind] is the hand category 0 to 9, 0 being the strongest, followed by the ranks it
        /// needs, then kickers. Categories that read p[ind + 1] or p[ind + 2] throw if the array
        /// ends early.
        /// </summary>
        public static string ShowHandInfo (string[] p, int ind)
        {
            // An index past the end means there is no hand to describe, so an empty string is
            // returned.
            if(ind > p.Length - 1)
                return string.Empty;//Noone wins
            // A non-numeric category parses to -1 and falls to the default branch.
            switch (ConvertUtil.ToIntInvariant(p[ind], -1))
            {
                case 0:
                    //A Royal Flush
                    return Translator.Translate(TranslationId.HandStrength_RoyalFlush);
                case 1:
                    //A Straight Flush, 9-High
                    return Translator.Translate(TranslationId.HandStrength_StraightFlush, Card.Parse(p[ind + 1]).CardRankToString(false));
                // Four of a kind, trips and pairs pass true for the rank text, the plural form
                // used in phrases like "Aces"; high card and straights pass false.
                case 2:
                    //Four of a Kind, Aces with Kicker(s)
                    return Translator.Translate(TranslationId.HandStrength_FourofaKind, Card.Parse(p[ind + 1]).CardRankToString(true), Kickers(p, ind + 2));
                case 3:
                    //A Full House, Aces over Jacks
                    return Translator.Translate(TranslationId.HandStrength_FullHouse, Card.Parse(p[ind + 1]).CardRankToString(true), Card.Parse(p[ind + 2]).CardRankToString(true));
                case 4:
                    //A Flush, Ace-High
                    return Translator.Translate(TranslationId.HandStrength_Flush, Card.Parse(p[ind + 1]).CardRankToString(false));
                case 5:
                    //A Straight, Ace-High
                    return Translator.Translate(TranslationId.HandStrength_Straight, Card.Parse(p[ind + 1]).CardRankToString(false));
                case 6:
                    //Three of a Kind, Aces with Kicker(s)
                    return Translator.Translate(TranslationId.HandStrength_ThreeofaKind, Card.Parse(p[ind + 1]).CardRankToString(true), Kickers(p, ind + 2));
                case 7:
                    //Two Pairs, Aces and Nines with Kicker(s)
                    return Translator.Translate(TranslationId.HandStrength_TwoPairs, Card.Parse(p[ind + 1]).CardRankToString(true), Card.Parse(p[ind + 2]).CardRankToString(true), Kickers(p, ind + 3));
                case 8:
                    //A Pair of Aces with Kicker(s)
                    return Translator.Translate(TranslationId.HandStrength_Pairof, Card.Parse(p[ind + 1]).CardRankToString(true), Kickers(p, ind + 2));
                case 9:
                    //Ace High with Kicker(s)
                    return Translator.Translate(TranslationId.HandStrength_HighCard, Card.Parse(p[ind + 1]).CardRankToString(false), Kickers(p, ind + 2));
                default:
                    // Unknown categories give a single space, which is not the empty string
                    // returned when the index is out of range.
                    return " ";
            }
        }
    }
}
