using System;
using System.Xml.Serialization;
using TORRILOR.Util;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// Skin Element Basic Lobby Item
    /// </summary>
    public class SkinBasicLobbyItem
    {
        /// <summary>
        /// Creates a default item
        /// </summary>
        public  SkinBasicLobbyItem()
	    {
            // -1 marks the tracking ID, the tournament ID and the player limits as unset.
            TrackingId = -1;
            Type = BasicTableType.CashGame;
            GameType = "TexasHoldem";
            Limit = "NoLimit";
            Currency = "USD";
            MinSeats = 6;
            MaxSeats = 9;
            MinPlayers = -1;
            MaxPlayers = -1;
            TSID = -1;
            // By default the stakes are 1/2 with no ante. MinBuyIn and MaxBuyIn are left at 0.
            LoStake = Decimal.One;
            HiStake = 2;
            Ante = Decimal.Zero;
        }
        /// <summary>
        /// Id
        /// </summary>
        public int TrackingId
        {
            get; set;
        }
        /// <summary>
        /// Type
        /// </summary>
        
        public BasicTableType Type
        {
            get;
            set;
        }

        /// <summary>
        /// TournamentDescriptor Id
        /// </summary>
        public int TSID
        {
            get;
            set;
        }

        /// <summary>
        /// Game Type
        /// </summary>
        public string GameType
        {
            get;
            set;
        }

        /// <summary>
        /// Betting Limit
        /// </summary>
        public string Limit
        {
            get;
            set;
        }
        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get;
            set;
        }
        /// <summary>
        /// Minimum Buy In
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ConvertibleTypeConverter<decimal>))]
        public decimal MinBuyIn
        {
            get; set; 
        }

        /// <summary>
        /// Maximum Buy In
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ConvertibleTypeConverter<decimal>))]
        public decimal MaxBuyIn
        {
            get; set;
        }

        /// <summary>
        /// Minimum Stake
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ConvertibleTypeConverter<decimal>))]
        public decimal LoStake
        {
            get;
            set;
        }

        /// <summary>
        /// Maximum Stake
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ConvertibleTypeConverter<decimal>))]
        public decimal HiStake
        {
            get; set;
        }


        /// <summary>
        /// Ante
        /// </summary>
        public decimal Ante
        {
            get; set; 
        }

        /// <summary>
        /// Minimum Seats
        /// </summary>
        public int MinSeats
        {
            get; set;
        }
        /// <summary>
        /// Maximum Seats
        /// </summary>
        public int MaxSeats
        {
            get; set;
        }
        /// <summary>
        /// Minimum Players
        /// </summary>
        public int MinPlayers
        {
            get;
            set;
        }
        /// <summary>
        /// Maximum Players
        /// </summary>
        public int MaxPlayers { get; set; }
    }
}
