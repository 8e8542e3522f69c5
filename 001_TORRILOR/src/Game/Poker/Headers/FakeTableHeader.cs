using System;
using TORRILOR.Model;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// A fake <see cref="ZoneHeader"/>, which is used with
    /// <see cref="FakePokerGameHeader"/> to compose a fake table.
    /// </summary>
    public class FakeTableHeader : ZoneHeader
    {
        /// <summary>
        /// Compose a default fake table ready to use.
        /// </summary>
        /// <param name="gameHeader">the FakePokerGameHeader to use</param>
        public FakeTableHeader(FakePokerGameHeader gameHeader)
            : base(gameHeader)
        {
            // Defaults are two seated players of ten seats, dealer in seat 1, community cards
            // shown at random, and pot, chip stacks and player cards hidden.
            PlayerCount = 2;
            MaxPlayerCount = 10;
            DealerPosition = 1;
            ShowMainPot = false;
            ShowCommunityCards = true;
            ShowPlayerCards = false;
            ShowPlayChipStacks = false;
            FakeCommunityCards = Headers.FakeCommunityCards.Random;
        }

        public override string Title
        {
            get { return GameHeader.Title; }
        }

        public override bool AllowAnonymousUsers
        {
            get { return true; }
        }

        /// <summary>
        /// Controls the number of community cards on the table during this hand.
        /// </summary>
        public FakeCommunityCards FakeCommunityCards { get; set; }

        /// <summary>
        /// How many players are currently seated at the table?
        /// </summary>
        public int PlayerCount { get; set; }

        /// <summary>
        /// How many player seats are on the table?
        /// </summary>
        public int MaxPlayerCount { get; set; }

        /// <summary>
        /// Which seat gets the dealer's button?
        /// </summary>
        public int DealerPosition { get; set; }

        /// <summary>
        /// Do we show stacks of playing chips?
        /// </summary>
        public bool ShowPlayChipStacks { get; set; }

        /// <summary>
        /// Should the main pot area be visible?
        /// </summary>
        public bool ShowMainPot { get; set; }

        /// <summary>
        /// Should the community card area be visible?
        /// </summary>
        public bool ShowCommunityCards { get; set; }

        /// <summary>
        /// Should player cards be visible?
        /// </summary>
        public bool ShowPlayerCards { get; set; }
    }
}
