/*
 * Turns a ReplayScript into a poker game header. The constructor copies seat count, limit, game
 * type and currency from the game header of the zone the script is based on, and exposes one
 * ReplayTableHeader as the default zone. The title is the script's title prefixed with "Replay ".
 */
using System;
using TORRILOR.Model;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// A GameHeader for a poker game.
    /// </summary>
    public class ReplayPokerGameHeader : PokerGameHeader, ReplayGameHeader
    {
        private ReplayScript m_Script;
        private ReplayTableHeader m_DefZone;

        /// <summary>
        /// Create a new <see cref="ReplayPokerGameHeader"/> with the
        /// supplied <see cref="ReplayScript"/>.
        /// </summary>
        /// <param name="script">the ReplayScript to use</param>
        public ReplayPokerGameHeader(ReplayScript script)
        {
            m_Script = script;
            m_DefZone = new ReplayTableHeader(this);
            // The script's source zone must belong to a PokerGameHeader. With the 'as' cast, any
            // other header type yields null, and reading MaxSeats on the next line then throws
            // NullReferenceException.
            var scripthdr = script.BasedOnZoneHeader.GameHeader as PokerGameHeader;
            MaxSeats = scripthdr.MaxSeats;
            Limit = scripthdr.Limit;
            GameType = scripthdr.GameType;
            Currency = scripthdr.Currency;
        }

        public override string Title
        {
            get
            {
                return "Replay " + m_Script.Title;
            }
        }

        public ReplayScript Script
        {
            get { return m_Script; }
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
