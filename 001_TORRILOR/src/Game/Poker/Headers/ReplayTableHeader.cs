using TORRILOR.Model;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// A <see cref="ZoneHeader"/> for a poker table replay game.
    /// </summary>
    public class ReplayTableHeader : ZoneHeader
    {
        /// <summary>
        /// Create a new <see cref="ReplayTableHeader"/> with
        /// a certain <see cref="PokerGameHeader"/>.
        /// </summary>
        /// <param name="gameHeader">the PokerGameHeader to use</param>
        public ReplayTableHeader(ReplayPokerGameHeader gameHeader)
            : base(gameHeader)
        { }

        public override string Title
        {
            get { return GameHeader.Title; }
        }

        public override bool AllowAnonymousUsers
        {
            get { return true; }
        }
    }
}
