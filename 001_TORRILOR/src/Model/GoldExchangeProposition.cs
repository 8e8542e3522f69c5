/*
 * Bindable offer to exchange one gold card in one tournament for a price, with an error code that
 * starts as Unknown. Each setter notifies through RaisePropertyIFChanged, and both Matches
 * overloads treat two offers as the same when tournament id and gold card are equal, ignoring
 * proposition id, price and error code.
 */
using System;
using TORRILOR.Lobby;
using TORRILOR.Util;

namespace TORRILOR.Model
{
    public class GoldExchangeProposition : BindableObject
    {
        private GoldCard m_GoldCard;
        private decimal m_Price;
        private int m_PropositionId;
        private int m_TournamentId;
        private LobbyGoldExchangeErrorCode m_ErrorCode = LobbyGoldExchangeErrorCode.Unknown;

        public GoldExchangeProposition()
        {
            // A non-null GoldCard lets Matches call Equals on this instance without a null check.
            m_GoldCard = new GoldCard();
        }

        /// <summary>
        /// Leaves proposition id and price at zero; the four-argument constructor chains here and
        /// then sets them.
        /// </summary>
        public GoldExchangeProposition(int tournamentId, GoldCard goldCard)
        {
            m_GoldCard = goldCard;
            m_TournamentId = tournamentId;
        }

        public GoldExchangeProposition(int tournamentId, GoldCard goldCard, int propositionId, decimal price)
            : this(tournamentId, goldCard)
        {
            m_PropositionId = propositionId;
            m_Price = price;
        }

        public GoldCard GoldCard
        {
            get
            {
                return m_GoldCard;
            }
            set
            {
                this.RaisePropertyIFChanged(ref m_GoldCard, value, "GoldCard");
            }
        }

        public decimal Price
        {
            get
            {
                return m_Price;
            }
            set
            {
                this.RaisePropertyIFChanged(ref m_Price, value, "Price");
            }
        }

        public int PropositionId
        {
            get
            {
                return m_PropositionId;
            }
            set
            {
                this.RaisePropertyIFChanged(ref m_PropositionId, value, "PropositionId");
            }
        }

        public int TournamentId
        {
            get
            {
                return m_TournamentId;
            }
            set
            {
                this.RaisePropertyIFChanged(ref m_TournamentId, value, "TournamentId");
            }
        }

        public LobbyGoldExchangeErrorCode ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
            set
            {
                this.RaisePropertyIFChanged(ref m_ErrorCode, value, "ErrorCode");
            }
        }

        public bool Matches(GoldExchangeProposition proposition)
        {
            // The GoldCard overload of Equals is chosen, which returns false for a null card and
            // otherwise compares quantity, card and deck.
            return (this.TournamentId == proposition.TournamentId && this.GoldCard.Equals(proposition.GoldCard));
        }

        public bool Matches(int tournamentId, GoldCard goldCardEntry)
        {
            // Same rule as above, for callers holding only the tournament id and gold card.
            return (this.TournamentId == tournamentId && this.GoldCard.Equals(goldCardEntry));
        }
    }
}
