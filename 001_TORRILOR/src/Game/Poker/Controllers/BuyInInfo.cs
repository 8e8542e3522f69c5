namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// Stores the buy in information for a player which is sent in a dealer
    /// message when a new player arrives
    /// </summary>
    public struct BuyinInfo
    {
        /// <summary>
        /// Seat No
        /// </summary>
        public int SeatNo { get; set; }

        /// <summary>
        /// Buy in Timeout
        /// </summary>
        public int BuyInTimeout { get; set; }

        /// <summary>
        /// Minimum buy in allowed
        /// </summary>
        public decimal MinBuyIn { get; set; }

        /// <summary>
        /// Maximum buy in allowed
        /// </summary>
        public decimal MaxBuyIn { get; set; }

        /// <summary>
        /// Indicates if the player can rat hole
        /// </summary>
        public bool RatHole { get; set; }

        /// <summary>
        /// Indicates if the info that we have is valid
        /// </summary>
        public bool IsValid
        {
            // The limits are not checked against each other, so a minimum above the maximum still
            // counts as valid.
            get
            {
                // All three values must be positive; a zero or negative timeout marks the info as
                // unusable even when both limits are set.
                return MinBuyIn > 0 && MaxBuyIn > 0 && BuyInTimeout > 0;
            }
        }
    }
}
