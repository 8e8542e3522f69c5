/*
 * Declares the four concrete poker table zone types. Tournament and ring-game table zones set
 * their close mode to LastViewClose. Replay and fake table zones keep whatever close mode
 * PokerTableZone gives them.
 */
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Model;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Zones
{
    public class TournamentTableZone : PokerTableZone
    {
        public TournamentTableZone()
        {
            CloseMode = ZoneCloseMode.LastViewClose;
        }
    }

    public class RingGameTableZone : PokerTableZone
    {
        public RingGameTableZone()
        {
            CloseMode = ZoneCloseMode.LastViewClose;
        }
    }

    public class ReplayPokerTableZone : PokerTableZone
    {
        public ReplayPokerTableZone()
        {

        }
    }

    public class FakePokerTableZone : PokerTableZone
    {
        public FakePokerTableZone()
        {

        }
    }
}
