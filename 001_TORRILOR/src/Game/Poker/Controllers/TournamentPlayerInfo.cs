namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// Stores the tournament player information given in a tournament
    /// view message
    /// </summary>
    public struct TournamentPlayerInfo
    {
        /// <summary>
        /// Because this is a struct, a default instance has a null name, zero chips and rank 0;
        /// only this constructor fills all three fields.
        /// </summary>
        public TournamentPlayerInfo(string name, decimal chips, int rank)
        {
            Name = name;
            Chips = chips;
            Rank = rank;
        }

        /// <summary>
        /// Player Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Player Chips
        /// </summary>
        public decimal Chips;

        /// <summary>
        /// Player Rank
        /// </summary>
        public int Rank;
    }
}
