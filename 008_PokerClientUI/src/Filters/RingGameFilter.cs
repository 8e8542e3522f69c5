/*
 * Narrows lobby game headers to ring games in the chosen currency and feeds each accepted header
 * into the shared AdvancedRingGameFilter.AvailableStakes collection. BeginFilterPass and
 * EndFilterPass open and close that collection around each pass, after the base class does its own
 * work. The lobby query comes from the first child when there is one.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;

using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;

namespace PokerClient.UI.Filters
{
    [Serializable]
    public class RingGameFilter : LobbyGameFilterPart
    {
        /// <summary>
        /// This field is not serialized, so after a filter is loaded from storage it stays null
        /// until it is assigned again. While it is null, Include skips the currency check and
        /// accepts ring games of any currency.
        /// </summary>
        [NonSerialized]
        private CurrencyFilter m_CurrencyFilter;

        public RingGameFilter(string name, TranslatedText text, Object val)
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
            if (header is RingGameHeader && (m_CurrencyFilter == null || m_CurrencyFilter.ValidateCurreny((PokerGameHeader)header)))
            {
                // Stakes are recorded before base.Include runs, so the available stakes cover
                // every ring game that passes the type and currency checks, even ones the base
                // filter then rejects.
                AdvancedRingGameFilter.AvailableStakes.Update(header);
                return base.Include(header);
            }

            return false;
        }

        public override void BeginFilterPass()
        {
            base.BeginFilterPass();
            AdvancedRingGameFilter.AvailableStakes.BeginUpdate();
        }

        public override void EndFilterPass()
        {
            base.EndFilterPass();
            AdvancedRingGameFilter.AvailableStakes.EndUpdate();
        }

        /// <summary>
        /// Create a filter string that encapsulates all information.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="clause"></param>
        public override void GetLobbyQuery(out string query, out string clause)
        {
            // When there are children, the first child's query replaces this node's own query.
            if (base.ChildrenCount > 0)
            {
                base.GetChildAt(0).GetLobbyQuery(out query, out clause);
            }
            else
            {
                base.GetLobbyQuery(out query, out clause);
            }
        }
    }
}
