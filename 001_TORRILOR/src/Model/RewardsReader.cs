using System;
using TORRILOR.Game.Common;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Model
{
    /// <summary>
    /// The Model object associated with the client side 'RewardsReader'
    /// The ViewModel is comprised of :
    /// GoldChip
    /// PendingBonus
    /// ReferAFriend
    /// LoyaltyLevel
    /// Each of those objects is bound to a specific control in the ribbon used in the Lobby.
    /// </summary>
    public class RewardsReader
    {        
        /// <summary>
        /// Creates a new <see cref="RewardsReader"/> instance.
        /// </summary>
        public RewardsReader()
        {
            // All four parts are created once here and exposed with private setters, so bindings
            // can hold references to them for the reader's whole lifetime.
            this.GoldChip = new GoldChip();
            this.LoyaltyLevel = new LoyaltyLevel();
            this.PendingBonus = new PendingBonus();
            this.ReferAFriend = new ReferAFriend();
        }

        #region Public Properties (4) 
        
        /// <summary>
        /// The Gold Chip object. Used to bind Gold Chip progress when displayed in a xaml rendering.
        /// </summary>
        public GoldChip GoldChip
        {
            get;
            private set;
        }

        /// <summary>
        /// The LoyaltyLevel object. Used to bind Loyalty Level Progress when displayed in a xaml rendering.
        /// </summary>
        public LoyaltyLevel LoyaltyLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// The PendingBonus object. Used to bind Pending Bonus progress when displayed in a xaml rendering.
        /// </summary>
        public PendingBonus PendingBonus
        {
            get;
            private set;
        }

        /// <summary>
        /// The Refer A Friend object. Used to bind Refer A Friend progress when displayed in a xaml rendering.
        /// </summary>
        public ReferAFriend ReferAFriend
        {
            get;
            private set;
        }

        #endregion Public Properties 
    }
}
