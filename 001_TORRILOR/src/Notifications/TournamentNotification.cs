using System;
using System.Runtime.Serialization;
using TORRILOR.Game.Poker;

namespace TORRILOR.Notifications
{
    /// <summary>
    /// A notification about a tournament, with what the notifier's popup and calendar show of it.
    /// </summary>
    [DataContract]
    public class TournamentNotification : UserNotification
    {
        /// <summary>
        /// A tournament notification showing message.
        /// </summary>
        public TournamentNotification(string message)
            : base(message)
        {
        }

        /// <summary>The tournament id.</summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>The tournament schedule id.</summary>
        [DataMember]
        public int TSID { get; set; }

        /// <summary>The tournament's name.</summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>The start, in UTC; DateTime.MinValue when not known.</summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>The buy-in.</summary>
        [DataMember]
        public decimal EntryBuyIn { get; set; }

        /// <summary>How the entry is paid.</summary>
        [DataMember]
        public EntryType EntryType { get; set; }

        /// <summary>True for a sit and go.</summary>
        [DataMember]
        public bool IsSitnGo { get; set; }

        /// <summary>True for a bounty tournament.</summary>
        [DataMember]
        public bool IsBounty { get; set; }

        /// <summary>True for a turbo tournament.</summary>
        [DataMember]
        public bool IsTurbo { get; set; }

        /// <summary>True for a shootout tournament.</summary>
        [DataMember]
        public bool IsShootoutTournament { get; set; }

        /// <summary>True for a satellite.</summary>
        [DataMember]
        public bool IsSatellite { get; set; }

        /// <summary>True when rebuys or add-ons are allowed.</summary>
        [DataMember]
        public bool IsRebuyAvailable { get; set; }
    }
}
