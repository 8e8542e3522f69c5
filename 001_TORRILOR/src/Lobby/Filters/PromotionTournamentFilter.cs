/*
 * Accepts only multi-table tournament headers, since sit-and-go ones are rejected, whose entry
 * type is CAKESLICES. Those headers are passed on to the BasicTournyFilter base for its remaining
 * checks.
 */
using System;
using TORRILOR.Model;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker;

namespace TORRILOR.Lobby.Filters
{
    [Serializable]
    public class PromotionTournamentFilter : BasicTournyFilter
    {
        public override bool Include(GameHeader header)
        {
            TournamentHeader tournament = header as TournamentHeader;
            if (tournament == null)
            {
                return false;
            }

            if (tournament.IsSitnGo)
            {
                return false;
            }

            EntryType entryType = tournament.Entry.EntryType;

            // Any entry type other than CAKESLICES returns false before the base filter runs.
            switch (entryType)
            {
                case EntryType.CAKESLICES:
                    break;
                default:
                    return false;
            }


            return base.Include(header);
        }
    }
}
