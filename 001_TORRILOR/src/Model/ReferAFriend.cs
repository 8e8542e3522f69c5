namespace TORRILOR.Model
{
    using System;

    using TORRILOR.Game.Common;
    using TORRILOR.Service;
    using TORRILOR.Util;

    /// <summary>
    /// Summary details for Refer a Friend rewards
    /// </summary>
    public class ReferAFriend : BindableObject, IRewardSummary
    {
        private bool _isActive;
        private DateTime _expireDate;
        private Money _prize;

        /// <summary>Creates a new <see cref="ReferAFriend"/> instance.</summary>
        public ReferAFriend()
        {
            // This takes the base currency once at construction; unlike PendingBonus, it does not
            // follow later changes to the base currency.
            CurrencyCode cur = ServiceLocator.Get<CurrencyConversionService>().BaseCurrency;
            this.Progress = new Progress();
            this.Prize = new Money(cur, Decimal.Zero);
        }

        /// <summary>
        /// Used to filter the ref a friend progress
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { this.RaisePropertyIFChanged(ref _isActive, value, "IsActive"); }
        }

        /// <summary>
        /// The date of expiration of the prizes
        /// </summary>
        public DateTime ExpireDate
        {
            get { return _expireDate; }
            set { this.RaisePropertyIFChanged(ref this._expireDate, value, "ExpireDate"); }
        }

        /// <summary>
        /// Details about a player's progress in Refer a Friend
        /// </summary>
        public Progress Progress { get; private set; }

        /// <summary>
        /// The prize the user will recieve for Referring a Friend (if they qualify)
        /// </summary>
        public Money Prize
        {
            get { return _prize; }
            set { this.RaisePropertyIFChanged(ref _prize, value, "Prize"); }
        }

        /// <summary>
        /// Display string
        /// </summary>
        public string PrizeDisplay
        {
            get { return FormatUtil.FormatCurrency(this.Prize, CurrencyFormat.ForceNative); }
        }
    }
}
