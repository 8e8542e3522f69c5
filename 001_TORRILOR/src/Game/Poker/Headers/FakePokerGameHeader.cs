/*
 * Builds a demo poker header that needs no server data: a two-seat, no-limit Texas Hold'em game in
 * the service's base currency, with one FakeTableHeader as its default zone. The header and the
 * table each get a GUID-based ORM id and their own FakeORMTransaction.
 */
using System;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// A PokerGameHeader to compose a fake game.
    /// </summary>
    public class FakePokerGameHeader : PokerGameHeader
    {
        private FakeTableHeader m_DefZone;

        public FakePokerGameHeader()
        {
            m_DefZone = new FakeTableHeader(this);
            MaxSeats = 2;
            Limit = PokerLimitType.NoLimit;
            GameType = PokerGameType.TexasHoldem;
            Currency = CurrencyConversionService.FromService.BaseCurrency;
            // Each id ends in a fresh GUID in "n" format (32 hex digits, no hyphens), so separate
            // demo headers and tables get distinct ids.
            InitORM("/FakeGame/" + Guid.NewGuid().ToString("n"), null, new FakeORMTransaction());
            m_DefZone.InitORM("/FakeTable/" + Guid.NewGuid().ToString("n"), null, new FakeORMTransaction());
        }

        /// <summary>
        /// The parameterless constructor runs first, and this one then replaces its two-seat Texas
        /// Hold'em defaults. Limit and currency keep the values set there.
        /// </summary>
        public FakePokerGameHeader(int maxSeats, PokerGameType gameType)
            : this()
        {
            GameType = gameType;
            MaxSeats = maxSeats;
        }

        public override string Title
        {
            get { return "Demo Table"; }
        }

        public override ZoneHeader DefaultZone
        {
            get { return m_DefZone; }
        }

        public override RegistrationZoneHeader RegistrationZone
        {
            get { throw new NotImplementedException(); }
        }
    }
}
