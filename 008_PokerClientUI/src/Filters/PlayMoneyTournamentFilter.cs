/*
 * Limits the inherited tournament filter to tournament headers whose currency is CurrencyCode.XXX.
 */
using System;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Game.Poker;
using TORRILOR.Lobby;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;

namespace PokerClient.UI.Filters
{
    [Serializable]
    public class PlayMoneyTournamentFilter: TournamentFilter
    {
        public PlayMoneyTournamentFilter(string name, TranslatedText text, object val)
            : base(name, text, val)
        {
        }

        public override bool Include(GameHeader header)
        {
            if (header is TournamentHeader)
            {
                // For example, a TournamentHeader in any other currency returns false here, and
                // the base rules are never checked.
                if (((TournamentHeader)header).Currency != CurrencyCode.XXX)
                {
                    return false;
                }
                return base.Include(header);
            }
            // Headers that are not TournamentHeader are always excluded.
            return false;
        }
    }
}
