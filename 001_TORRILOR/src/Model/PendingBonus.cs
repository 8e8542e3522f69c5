namespace TORRILOR.Model
{
    using System;

    using TORRILOR.Game.Common;
    using TORRILOR.Service;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;    

    /// <summary>
    /// The Pending Bonus Details object for a specific user
    /// </summary>
    public class PendingBonus : BindableObject, IRewardSummary
    {
        private readonly BindableList<PendingBonusDetails> _expiredDetails = new BindableList<PendingBonusDetails>(true);
        private readonly BindableList<PendingBonusDetails> _availableDetails = new BindableList<PendingBonusDetails>(true);
        private bool _isActive;
        private Money _prize;
        private DateTime _endDate;
        private Money _totalAvailable;
        private CurrencyConversionService curSer;

        /// <summary>Creates a new <see cref="PendingBonus"/> instance.</summary>
        public PendingBonus()
        {
            // The service holds its base-currency handlers weakly, so this subscription does not
            // keep this object alive.
            this.curSer = BaseTORRILORService<CurrencyConversionService>.FromService;
            this.curSer.OnBaseCurrencyChanged += new EventHandler<EventArgs>(this.FromService_OnBaseCurrencyChanged);

            this.Progress = new Progress();
            // Amounts start at zero in the current base currency so that bindings never see a null
            // Money.
            this.Prize = new Money(this.curSer.BaseCurrency, Decimal.Zero);
            this.TotalAvailable = new Money(this.curSer.BaseCurrency, Decimal.Zero);
            this.IsActive = true;
        }

        private void FromService_OnBaseCurrencyChanged(object sender, EventArgs e)
        {
            // On a base currency change, the amounts are converted into the new base currency.
            this.Prize = this.curSer.Convert(this.Prize.Currency, this.curSer.BaseCurrency, this.Prize.Amount, false);
            this.TotalAvailable = this.curSer.Convert(this.TotalAvailable.Currency, this.curSer.BaseCurrency, this.TotalAvailable.Amount, false);
        }

        /// <summary>
        /// Used to filter the pending bonus
        /// </summary>
        public bool IsActive
        {
            get { return this._isActive; }
            set { this.RaisePropertyIFChanged(ref this._isActive, value, "IsActive"); }
        }

        /// <summary>
        /// Details around a player's progress towards earning a bonus
        /// </summary>
        public Progress Progress { get; private set; }

        /// <summary>
        /// The prize the user will recieve (may not be the cash value available)
        /// </summary>
        public Money Prize
        {
            get { return _prize; }
            set { this.RaisePropertyIFChanged(ref this._prize, value, "Prize"); }
        }

        /// <summary>
        /// Display string
        /// </summary>
        public string PrizeDisplay
        {
            // PrizeDisplay has no change notification of its own, so bindings refresh only when
            // something re-reads it.
            get { return FormatUtil.FormatCurrency(this.Prize, CurrencyFormat.ForceNative); }
        }

        /// <summary>
        /// The date of expiration of the bonus
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set { this.RaisePropertyIFChanged(ref this._endDate, value, "EndDate"); }
        }

        /// <summary>
        /// The total of the unclaimed and pending bonuses that a user can redeem at once
        /// </summary>
        public Money TotalAvailable
        {
            get { return _totalAvailable; }
            set { this.RaisePropertyIFChanged(ref this._totalAvailable, value, "TotalAvailable"); }
        }

        /// <summary>
        /// Display string
        /// </summary>
        public string TotalAvailableDisplay
        {
            get { return FormatUtil.FormatCurrency(this.TotalAvailable, CurrencyFormat.ForceNative); }
        }
        /// <summary>
        /// Details about the expired pending bonuses
        /// </summary>
        public BindableList<PendingBonusDetails> ExpiredDetails
        {
            get
            {
                return _expiredDetails;
            }
            set 
            {
                // The list instance is kept and refilled, so existing bindings still see updates;
                // a null value throws after the clear has already run.
                _expiredDetails.Clear();
                foreach(PendingBonusDetails item in value) 
                {
                    _expiredDetails.Add(item); 
                }
            }   
        }

        /// <summary>
        /// Details about the available pending bonuses
        /// </summary>
        public BindableList<PendingBonusDetails> AvailableDetails
        {
            get
            {
                return _availableDetails;
            }
            set
            {
                // This uses the same refill approach as ExpiredDetails, keeping the bound
                // instance.
                _availableDetails.Clear();
                foreach (PendingBonusDetails item in value)
                {
                    _availableDetails.Add(item);
                }
            }
        }
    }
}
