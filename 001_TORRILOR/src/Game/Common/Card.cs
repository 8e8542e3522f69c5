/*
 * Models one playing card as a bindable object. Its rank and suit are parsed from, or printed as,
 * two-character text such as "Kd", with "Xx" meaning face down. SetValue changes a card in place
 * and raises notifications only for what actually changed. When the card belongs to a
 * CardCollection, SetValue also invalidates that collection's derived properties, which keeps its
 * face-up, face-down and valid-count views current. Equality looks only at rank and suit.
 */
using System;
using TORRILOR.Localization;
using TORRILOR.Util;

namespace TORRILOR.Game.Common
{
    public class Card : BindableObject, IEquatable<Card>
    {
        #region Fields
        
        /// <summary>
        /// Parse and SetValue cast a character's index in RankList straight to Rank, and ToString
        /// indexes back into this string. Rank's numeric values must therefore follow this order:
        /// '2' is 0 and 'A' is 12.
        /// </summary>
        public const string RankList = "23456789TJQKA";
        /// <summary>
        /// Suits use the same index scheme: 's' is 0, 'h' 1, 'd' 2, 'c' 3 and 'a' 4.
        /// </summary>
        public const string SuitList = "shdca";
        public const string UnknownCardString = "Xx";
        
        #endregion Fields

        #region Properties

        /// <summary>
        /// CardCollection assigns this when it builds its cards. Assigning it raises no
        /// notification.
        /// </summary>
        public CardCollection Owner
        {
            get { return m_Owner; }
            set
            {
                m_Owner = value;
            }
        }

        /// <summary>
        /// Like Offset and IsPartOfWinningHand, this setter notifies only when the value actually
        /// changes. Repeated equal assignments, such as those from CardCollection.Clear, are
        /// therefore silent.
        /// </summary>
        public bool IsDealt
        {
            get { return m_IsDealt; }
            set
            {
                if (m_IsDealt != value)
                {
                    m_IsDealt = value;
                    
                    RaisePropertyChanged(s_IsDealtProperty);
                }
            }
        }

        public bool Offset
        {
            get { return m_Offset; }
            set
            {
                if (m_Offset != value)
                {
                    m_Offset = value;

                    RaisePropertyChanged(s_OffsetProperty);
                }
            }
        }

        /// <summary>
        /// This is null after construction and is reset to null by SetValue whenever the rank or
        /// suit changes.
        /// </summary>
        public bool? IsPartOfWinningHand
        {
            get { return m_IsPartOfWinningHand; }
            set
            {
                if (m_IsPartOfWinningHand != value)
                {
                    m_IsPartOfWinningHand = value;
                    
                    RaisePropertyChanged(s_IsPartOfWinningHandProperty);
                }
            }
        }

        public Rank Rank
        {
            get { return m_Rank; }
        }

        public Suit Suit
        {
            get { return m_Suit; }
        }

        /// <summary>
        /// Requires both parts to be Unknown, whereas ToString prints "Xx" when either part is
        /// Unknown. A card with only one Unknown part therefore reports IsFaceUp true yet prints as
        /// face down.
        /// </summary>
        public bool IsFaceDown
        {
            // Reminder: Keep this in sync with all of the CardCollection.Is*Card methods.
            get { return m_Rank == Rank.Unknown && m_Suit == Suit.Unknown; }
        }

        /// <summary>
        /// One Invalid part is enough to make the card invalid. CardCollection's ValidCardCount,
        /// IsValid and ToString all skip such cards.
        /// </summary>
        public bool IsValid
        {
            // Reminder: Keep this in sync with all of the CardCollection.Is*Card methods.
            get { return m_Rank != Rank.Invalid && m_Suit != Suit.Invalid; }
        }
        
        public bool IsFaceUp
        {
            get { return !IsFaceDown; }
        }

        #endregion Properties

        #region Constructors
                
        public Card(Rank rank, Suit suit) : this(rank, suit, false) { }

        public Card(Rank rank, Suit suit, bool isDealt)
        {
            m_Rank = rank;
            m_Suit = suit;
            m_IsDealt = isDealt;
            m_IsPartOfWinningHand = null;

            m_Owner = null;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Builds a new card from text. Input is trimmed first, so " Kd " parses; anything that is
        /// not exactly two characters afterwards throws.
        /// </summary>
        public static Card Parse(string text)
        {
            text = text.Trim();

            if (text.Length != 2)
            {
                throw new ArgumentOutOfRangeException("text", "Must be two characters");
            }

            // Face down card
            if (StringUtil.MatchText(text, UnknownCardString))
            {
                return new Card(Rank.Unknown, Suit.Unknown);
            }

            if (RankList.IndexOf(text[0]) < 0)
            {
                throw new ArgumentOutOfRangeException("text", "Invalid rank char");
            }

            if (SuitList.IndexOf(text[1]) < 0)
            {
                throw new ArgumentOutOfRangeException("text", "Invalid suit char");
            }

            // Example: for "Kd", 'K' is at index 11 in RankList and 'd' at index 2 in SuitList,
            // giving (Rank)11 and (Suit)2.
            return new Card((Rank)RankList.IndexOf(text[0]), (Suit)SuitList.IndexOf(text[1]));
        }

        /// <summary>
        /// Unknown is tested before Invalid. A card with one Unknown part and one Invalid part
        /// therefore prints "Xx" rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            // Technically, we could say that Unknown ranks/suits are also "face down".
            if (m_Rank == Rank.Unknown || m_Suit == Suit.Unknown)
            {
                return UnknownCardString;
            }

            // An invalid card prints as empty text; CardCollection.ToString avoids this by
            // skipping invalid cards.
            if (m_Rank == Rank.Invalid || m_Suit == Suit.Invalid)
            {
                return string.Empty;
            }

            // Reads the same lists that Parse indexes, so parsing the output of ToString gives
            // back the same rank and suit for any valid face-up card.
            return RankList[(int)m_Rank].ToString() + SuitList[(int)m_Suit].ToString();
        }

        /// <summary>
        /// Maps the rank to its singular or plural translation id. Unknown, Invalid and any other
        /// rank fall through to TranslationId.Invalid instead of throwing.
        /// </summary>
        public TranslatedText CardRankToString(bool plural)
        {
            TranslationId res = TranslationId.Invalid;

            switch(m_Rank)
            {
                case Rank.Two:
                    res = (plural) ? TranslationId.CardRankTwoPlural : TranslationId.CardRankTwo;
                    break;
                case Rank.Three:
                    res = (plural) ? TranslationId.CardRankThreePlural : TranslationId.CardRankThree;
                    break;
                case Rank.Four:
                    res = (plural) ? TranslationId.CardRankFourPlural : TranslationId.CardRankFour;
                    break;
                case Rank.Five:
                    res = (plural) ? TranslationId.CardRankFivePlural : TranslationId.CardRankFive;
                    break;
                case Rank.Six:
                    res = (plural) ? TranslationId.CardRankSixPlural : TranslationId.CardRankSix;
                    break;
                case Rank.Seven:
                    res = (plural) ? TranslationId.CardRankSevenPlural : TranslationId.CardRankSeven;
                    break;
                case Rank.Eight:
                    res = (plural) ? TranslationId.CardRankEightPlural : TranslationId.CardRankEight;
                    break;
                case Rank.Nine:
                    res = (plural) ? TranslationId.CardRankNinePlural : TranslationId.CardRankNine;
                    break;
                case Rank.Ten:
                    res = (plural) ? TranslationId.CardRankTenPlural : TranslationId.CardRankTen;
                    break;
                case Rank.Jack:
                    res = (plural) ? TranslationId.CardRankJackPlural : TranslationId.CardRankJack;
                    break;
                case Rank.Queen:
                    res = (plural) ? TranslationId.CardRankQueenPlural : TranslationId.CardRankQueen;
                    break;
                case Rank.King:
                    res = (plural) ? TranslationId.CardRankKingPlural : TranslationId.CardRankKing;
                    break;
                case Rank.Ace:
                    res = (plural) ? TranslationId.CardRankAcePlural : TranslationId.CardRankAce;
                    break;
                default:                    
                    res = TranslationId.Invalid;
                    break;
            }

            return new TranslatedText(res);
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone keeps the same Owner reference, so its
        /// later SetValue calls still invalidate that collection's properties.
        /// </summary>
        public Card Clone()
        {
            return (Card)MemberwiseClone();
        }

        /// <summary>
        /// Performs the same checks as Parse but changes this card in place through SetValue(Rank,
        /// Suit), so bindings and the owner are notified. Bad text throws before any field changes.
        /// </summary>
        public void SetValue(string text)
        {
            text = text.Trim();

            if (text.Length != 2)
            {
                throw new ArgumentOutOfRangeException("text", "Must be two characters");
            }

            // Face down card
            if (StringUtil.MatchText(text, UnknownCardString))
            {
                SetValue(Rank.Unknown, Suit.Unknown);

                return;
            }

            if (RankList.IndexOf(text[0]) < 0)
            {
                throw new ArgumentOutOfRangeException("text", "Invalid rank char");
            }

            if (SuitList.IndexOf(text[1]) < 0)
            {
                throw new ArgumentOutOfRangeException("text", "Invalid suit char");
            }

            SetValue((Rank)RankList.IndexOf(text[0]), (Suit)SuitList.IndexOf(text[1]));
        }

        public void SetValue(Rank rank, Suit suit)
        {
            // Each flag records a kind of change. wasFaceDown is set when either part moves into
            // or out of Unknown; wasInvalid is set when either part moves into or out of Invalid.
            bool wasFaceDown = false;
            bool wasInvalid = false;
            bool rankOrSuitChanged = false;

            if (m_Suit != suit)
            {
                rankOrSuitChanged = true;

                wasFaceDown = m_Suit == Suit.Unknown || suit == Suit.Unknown;
                wasInvalid = suit == Suit.Invalid || m_Suit == Suit.Invalid;

                m_Suit = suit;
                // A new suit or rank voids any earlier winning-hand result. The property setter
                // raises its own notification, and only if the value was not already null.
                IsPartOfWinningHand = null;
            }

            if (m_Rank != rank)
            {
                rankOrSuitChanged = true;

                wasFaceDown = wasFaceDown || m_Rank == Rank.Unknown || rank == Rank.Unknown;
                wasInvalid = wasInvalid || rank == Rank.Invalid || m_Rank == Rank.Invalid;

                m_Rank = rank;
                IsPartOfWinningHand = null;
            }

            // Example: turning a face-down card into "As" moves both parts out of Unknown. That
            // raises IsFaceDown and IsFaceUp and invalidates the owner's ContainsFaceDownCard and
            // ContainsFaceUpCard, while the validity branch below is skipped.
            if (wasInvalid || wasFaceDown)
            {
                RaisePropertyChanged(s_IsFaceDownProperty);
                RaisePropertyChanged(s_IsFaceUpProperty);

                if (m_Owner != null)
                {
                    m_Owner.InvalidateProperty(CardCollection.s_ContainsFaceDownCardProperty);
                    m_Owner.InvalidateProperty(CardCollection.s_ContainsFaceUpCardProperty);
                }
            }

            if (wasInvalid)
            {
                // Raised on the card using the collection's descriptor, whose name "IsValid"
                // matches Card.IsValid. The owner only has ValidCardCount invalidated.
                RaisePropertyChanged(CardCollection.s_IsValidProperty);

                if (m_Owner != null)
                {
                    m_Owner.InvalidateProperty(CardCollection.s_ValidCardCountProperty);
                }
            }

            // Rank and Suit are both raised even if only one of them changed. Nothing at all is
            // raised when both values are unchanged.
            if (rankOrSuitChanged)
            {
                RaisePropertyChanged(s_RankProperty);
                RaisePropertyChanged(s_SuitProperty);
            }
        }

        #endregion Public Methods

        #region IEquatable<Card>

        /// <summary>
        /// Compares only rank and suit, so two face-down cards are equal regardless of IsDealt,
        /// Offset or Owner.
        /// </summary>
        public bool Equals(Card other)
        {
            return (m_Rank == other.m_Rank) && (m_Suit == other.m_Suit);
        }

        #endregion

        #region Fields
        
        /// <summary>
        /// Shared descriptors passed to RaisePropertyChanged. Each name matches a property of this
        /// class.
        /// </summary>
        private static readonly BindableObjectProperty s_IsDealtProperty = BindableObjectProperty.Create("IsDealt");
        private static readonly BindableObjectProperty s_IsPartOfWinningHandProperty = BindableObjectProperty.Create("IsPartOfWinningHand");
        private static readonly BindableObjectProperty s_IsFaceDownProperty = BindableObjectProperty.Create("IsFaceDown");
        private static readonly BindableObjectProperty s_IsFaceUpProperty = BindableObjectProperty.Create("IsFaceUp");
        private static readonly BindableObjectProperty s_RankProperty = BindableObjectProperty.Create("Rank");
        private static readonly BindableObjectProperty s_SuitProperty = BindableObjectProperty.Create("Suit");
        private static readonly BindableObjectProperty s_OffsetProperty = BindableObjectProperty.Create("Offset");

        private CardCollection m_Owner;

        private Rank m_Rank;
        private Suit m_Suit;
        private bool m_IsDealt;
        private bool m_Offset;
        private bool? m_IsPartOfWinningHand;

        #endregion Fields
    }
}
