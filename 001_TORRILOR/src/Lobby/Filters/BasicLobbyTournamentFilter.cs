/*
 * Decides whether a lobby game header passes a tournament filter built from a colon-separated
 * string. The constructor splits the string once and keeps its fields. Include sends tournament
 * headers to the sit-and-go or multi-table check according to the first field. When that check
 * passes, or the type is neither, it defers to the BasicTournyFilter base.
 * PlayMoneyLobbyTournamentFilter adds a currency check in front of the same path.
 */
using System;
using TORRILOR.Model;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;
using TORRILOR.Game.Poker;

namespace TORRILOR.Lobby.Filters
{
    [Serializable]
    public class BasicLobbyTournamentFilter : BasicTournyFilter
    {
        private const String MTT_TYPE = "MTT";
        private const String SNG_TYPE = "SNG";

        private String filter;

        private String type;
        private String tsid;
        private String gameType;
        private String limit;
        private String minBuyIn;
        private String maxBuyIn;
        private String maxPlayers;

        /// <summary>
        /// The string is "SNG:gameType:limit:minBuyIn:maxBuyIn:maxPlayers" or "MTT:tsid". The
        /// fields stay as text and are parsed on each Include call, so a bad value rejects every
        /// header instead of failing here.
        /// </summary>
        public BasicLobbyTournamentFilter(String filter)
        {
            this.filter = filter;
            String[] parts = this.filter.Split(new String[] { ":" }, StringSplitOptions.None);

            type = parts[0];

            switch (type)
            {
                case (SNG_TYPE):
                    gameType = parts[1];
                    limit = parts[2];
                    minBuyIn = parts[3];
                    maxBuyIn = parts[4];
                    maxPlayers = parts[5];
                    break;
                case (MTT_TYPE):
                    tsid = parts[1];
                    break;
                // An unknown type is only logged, and Include then applies no type-specific check
                // for it.
                default:
                    Log.Warning("Invalid basic lobby tournament filter.", null);
                    break;
            }
        }

        /// <summary>
        /// Non-tournament headers are rejected before any type check, and the base filter runs
        /// last, only for headers that survived.
        /// </summary>
        public override bool Include(GameHeader header)
        {
            TournamentHeader tournament = header as TournamentHeader;
            if (tournament == null)
            {
                return false;
            }

            if (type.Equals(MTT_TYPE, StringComparison.Ordinal))
            {
                if (!MttInclude(tournament))
                {
                    return false;
                }
            }
            else if (type.Equals(SNG_TYPE, StringComparison.Ordinal))
            {
                if (!SngInclude(tournament))
                {
                    return false;
                }
            }

            return base.Include(header);
        }

        private Boolean MttInclude(TournamentHeader header)
        {
            if (header.IsSitnGo) { return false; }

            // A non-numeric stored tsid makes TryParse fail, so no multi-table tournament matches.
            Int32 tsid = -1;
            if (!Int32.TryParse(this.tsid, out tsid)) { return false; }

            return header.TSID.Equals(tsid);
        }

        private Boolean SngInclude(TournamentHeader header)
        {
            //check if sit 'n go
            if (!header.IsSitnGo) { return false; }
            
            PokerGameType gameType;
            PokerLimitType limit;
            Decimal minBuyIn, maxBuyIn;
            Int32 maxPlayers;

            //check if registering
            if (header.State != TournamentState.Registering) { return false; }

            //check game param
            gameType = ConvertUtil.ToEnum<PokerGameType>(this.gameType, PokerGameType.NoLimit);
            if ((gameType.Equals(PokerGameType.Unknown)) || (!gameType.Equals(header.GameType))) { return false; }

            //check limit param
            limit = ConvertUtil.ToEnum<PokerLimitType>(this.limit, PokerLimitType.NoLimit);
            if ((limit.Equals(PokerLimitType.Unknown)) || (!limit.Equals(header.Limit))) { return false; }

            //check entry type
            switch (header.Entry.EntryType)
            {
                case EntryType.FREEROLL:
                case EntryType.TICKETCASH:
                case EntryType.CASH:
                    break;
                default:
                    return false;
            }

            //check min buyin
            minBuyIn = Decimal.MinusOne;
            // This parse uses the current culture, so a value such as "5.50" can fail where the
            // decimal separator is a comma.
            if (!Decimal.TryParse(this.minBuyIn, out minBuyIn)) { return false; }
            // The cost compared is buy-in plus fee, and both bounds are inclusive. With min 5 and
            // max 20, a 10 buy-in plus a 1 fee gives 11 and passes, while 20 plus 2 gives 22 and
            // fails at the max check.
            if (header.Entry.EntryBuyIn + header.Entry.EntryFee < minBuyIn) { return false; }
            
            //check max buyin
            maxBuyIn = Decimal.MinusOne;
            if (!Decimal.TryParse(this.maxBuyIn, out maxBuyIn)) { return false; }
            if (header.Entry.EntryBuyIn + header.Entry.EntryFee > maxBuyIn) { return false; }
            
           
            //check max players
            maxPlayers = -1;
            if (!Int32.TryParse(this.maxPlayers, out maxPlayers)) { return false; }
            // The player count must match exactly rather than be at most the filter value, so a
            // filter of 6 rejects a 9-seat sit-and-go.
            if (!header.MaxPlayers.Equals(maxPlayers)) { return false; }

            return true;
        }
    }

    [Serializable]
    public class PlayMoneyLobbyTournamentFilter : BasicLobbyTournamentFilter
    {
        public PlayMoneyLobbyTournamentFilter(String filter) : base(filter){}

        public override bool Include(GameHeader header)
        {
            TournamentHeader tournament = header as TournamentHeader;
            if (tournament == null)
            {
                return false;
            }

            // This runs before the sit-and-go or multi-table checks, so a header in any other
            // currency is dropped without the filter fields being parsed.
            if (tournament.Currency != Game.Common.CurrencyCode.XXX)
            {
                return false;
            }

            return base.Include(header);
        }
    }
}
