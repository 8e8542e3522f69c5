namespace TORRILOR.Model
{
    using System;

    using TORRILOR.Game.Common;
    using TORRILOR.Service;
    using TORRILOR.Util;

    /// <summary>
    /// Details about a specific pending bonus/bank
    /// </summary>
    public class PendingBonusDetails
    {
        /// <summary>
        /// The BonusCode/ID for this bonus, used to look up additional order details
        /// </summary>
        public string BonusCode { get; set; }

        /// <summary>
        /// The date completed
        /// </summary>
        public DateTime BonusDate { get; set; }

        /// <summary>
        /// The date the bonus expires
        /// </summary>
        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// Display string for the number of days,hours,and minutes until the bonus expires
        /// </summary>
        public string ExpireDisplay
        {
            get
            {
                // Measured against UtcNow, so ExpireDate is expected in UTC; after expiry the span
                // is negative.
                return TORRILOR.Util.FormatUtil.FormatTimeSpanForRewards(this.ExpireDate - DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The amount of the prize
        /// </summary>
        public Money BonusAmount { get; set; }

        /// <summary>
        /// The Non-Withdrawable amount for a pending bonus
        /// </summary>
        public Money PaidAmount { get; set; }

        /// <summary>
        /// The amount of the prize for this order
        /// </summary>
        public Money BonusEarned { get; set; }

        /// <summary>
        /// The amount of FPP required for this bonus
        /// </summary>
        public decimal FppRemaining { get; set; }
    }
}
