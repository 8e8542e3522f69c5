/*
 * Bindable loyalty level summary whose CurrentLevelDetails setter drives the derived state,
 * copying completed and required FPP into Progress and rebuilding Prize in the currency captured
 * at construction. That currency is the base currency of the CurrencyConversionService looked up
 * through ServiceLocator when the field initializer runs, before the constructor body. History
 * stays one list instance whose setter copies items in.
 */
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model
{
    public class LoyaltyLevel : BindableObject, IRewardSummary
    {
        private bool _isActive;
        private Money _nextPrize;
        private LoyaltyLevelDetails _currentLevelDetails;
        private LoyaltyLevelDetails _specificLevelDetails;
        private CurrencyCode _currency = ServiceLocator.Get<CurrencyConversionService>().BaseCurrency;
        private readonly BindableList<LoyaltyLevelPrize> _history = new BindableList<LoyaltyLevelPrize>(true);

        public LoyaltyLevel()
        {
            // Progress must exist before CurrentLevelDetails is assigned below, because that
            // setter writes into it.
            Progress = new Progress();
            Prize = new Money(_currency, decimal.Zero);
            IsActive = true;

            _specificLevelDetails = new LoyaltyLevelDetails();
            CurrentLevelDetails = new LoyaltyLevelDetails();
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                this.RaisePropertyIFChanged(ref _isActive, value, "IsActive");
            }
        }

        public Progress Progress { get; private set; }

        public Money Prize
        {
            get
            {
                return _nextPrize;
            }
            set
            {
                this.RaisePropertyIFChanged(ref _nextPrize, value, "Prize");
            }
        }

        public LoyaltyLevelDetails CurrentLevelDetails
        {
            get
            {
                return _currentLevelDetails;
            }
            set
            {
                this.RaisePropertyIFChanged(ref _currentLevelDetails, value, "CurrentLevelDetails");

                // These run on every assignment, even when RaisePropertyIFChanged saw an equal
                // value, so Progress and Prize are refreshed from the details each time.
                Progress.Current = value.FppCompleted;
                Progress.Target = value.FppRequired;
                Prize = new Money(_currency, _currentLevelDetails.CurrentPrizeAmount);
            }
        }

        public LoyaltyLevelDetails SpecificLevelDetails
        {
            get
            {
                return _specificLevelDetails;
            }
            set
            {
                this.RaisePropertyIFChanged(ref _specificLevelDetails, value, "SpecificLevelDetails");
            }
        }

        /// <summary>
        /// instantiate a new bindable collection instead of using default less get and set methods!
        /// </summary>
        public BindableList<LoyaltyLevelPrize> History
        {
            get
            {
                return _history;
            }
            set
            {
                // Clearing and refilling keeps the same list instance, so anything holding the
                // History reference sees the new items.
                _history.Clear();
                foreach (LoyaltyLevelPrize item in value)
                {
                    _history.Add(item);
                }
            }
        }
    }
}
