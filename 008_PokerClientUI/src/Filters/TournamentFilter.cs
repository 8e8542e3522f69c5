/*
 * Narrows lobby headers to tournaments in the chosen currency, dropping those with a non-positive
 * tournament ID and announced ones flagged to hide, then passes the rest to the base filter. The
 * lobby query always targets the tournaments node with a wildcard, whatever children exist.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;

using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;

namespace PokerClient.UI.Filters
{
    [Serializable]
    public class TournamentFilter : LobbyGameFilterPart
    {
        private const string TOURNAMENTS_NODE = "Tournaments";

        /// <summary>
        /// This field is not serialized and is null after loading until it is assigned again; while
        /// it is null, Include accepts tournaments of any currency.
        /// </summary>
        [NonSerialized]
        private CurrencyFilter m_CurrencyFilter;

        public TournamentFilter(string name, TranslatedText text, Object val)
            : base(name, text, val)
        {

        }

        public CurrencyFilter CurrencyFilter
        {
            get { return m_CurrencyFilter; }
            set { m_CurrencyFilter = value; }
        }

        public override bool Include(GameHeader header)
        {
            // Each lobby grid filters through its view's node, so the currency chosen above it is checked here.
            if (header is TournamentHeader && (m_CurrencyFilter == null || m_CurrencyFilter.ValidateCurreny((PokerGameHeader)header)))
            {
                TournamentHeader tHeader = header as TournamentHeader;

                // An ID of zero or below is rejected before any other check.
                if (tHeader.TournamentID <= 0)
                {
                    return false;
                }

                // Announced tournaments are dropped only when their header sets IsHideAnnounced;
                // tournaments in any other state pass this check.
                if (tHeader.IsHideAnnounced && (tHeader.State == TournamentState.Announced))
                {
                    return false;
                }

                return base.Include(header);
            }

            return false;
        }

        /// <summary>
        /// Create a filter string that encapsulates all information.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="clause"></param>
        public override void GetLobbyQuery(out string query, out string clause)
        {            
            // The clause is always empty and the query is fixed, so child filters never shape it,
            // unlike in RingGameFilter.
            clause = "";
            query = "/TN/" + TOURNAMENTS_NODE + "/" + "*";
        }
    }
}
