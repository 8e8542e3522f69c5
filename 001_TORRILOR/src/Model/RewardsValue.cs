namespace TORRILOR.Model
{
    using System;
    using TORRILOR.Util.Collections;
    using TORRILOR.Game.Common;
    using TORRILOR.Localization;
    using TORRILOR.Util;
    using TORRILOR.Service;

    /// <summary>
    /// Describes the details of a specific loyalty level
    /// </summary>
    public class LoyaltyLevelDetails
    {
        public int Level { get; set; }
        public int TiersRequired { get; set; }
        public int TiersCompleted { get; set; }
        public decimal FppRequired { get; set; }
        public decimal FppCompleted { get; set; }

        /// <summary>
        /// The chips or cash prize type for this level
        /// </summary>
        public PrizeType PrizeType { get; set; }

        /// <summary>
        /// The date the player reached this level
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Display string for the Super Turbo prize.
        /// </summary>
        public string SuperTurboPrizeDisplay
        {
            get
            {
        
                // Gold chips show as a plain count plus the translated "chips" word; every other
                // prize type is formatted as currency in the current base currency at the moment
                // the getter runs.
                switch (PrizeType)
                {
                    case PrizeType.GoldChips:
                        return string.Format("{0} {1}", SuperTurboPrize, new TranslatedText(TranslationId.LoyaltyLevels_Grid_Chips));
                    default:
                        return FormatUtil.FormatCurrency(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, SuperTurboPrize, CurrencyFormat.UserSettings);
                }
            }
        }

        /// <summary>
        /// Amount of the Super Turbo prize
        /// </summary>
        public decimal SuperTurboPrize { get; set; }

        /// <summary>
        /// Display string for the number of days required for the Super Turbo prize.
        /// </summary>
        public string SuperTurboPrizeDaysDisplay
        {
            get
            {
                // Super Turbo covers days 0 through SuperTurboPrizeDays after StartDate;
                // TurboPrizeDaysDisplay begins counting from the day after this.
                return string.Format("{0} {1}", SuperTurboPrizeDays, new TranslatedText(TranslationId.LoyaltyLevels_Grid_Days));
            }
        }
        /// <summary>
        /// Number of days required to obtain the Super Turbo prize
        /// </summary>
        public int SuperTurboPrizeDays { get; set; }

        /// <summary>
        /// Display string for the number of days until the Super Turbo prize expires
        /// </summary>
        public string SuperTurboPrizeExpireDisplay
        {
            get
            {
                // Measured against UtcNow, so StartDate is expected in UTC; once the window has
                // passed the span is negative and the formatter receives a negative value.
                return TORRILOR.Util.FormatUtil.FormatTimeSpanForRewards(this.SuperTurboPrizeExpire - DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Date of expiration of the Super Turbo Prize
        /// </summary>
        public DateTime SuperTurboPrizeExpire
        {
            get
            {
                // For example, a StartDate of the 1st with SuperTurboPrizeDays = 3 expires on the
                // 4th at the same time of day.
                return this.StartDate.AddDays(this.SuperTurboPrizeDays);
            }
        }

        /// <summary>
        /// Display string for the Turbo prize.
        /// </summary>
        public string TurboPrizeDisplay
        {
            get
            {
                switch (PrizeType)
                {
                    case PrizeType.GoldChips:
                        return string.Format("{0} {1}", TurboPrize, new TranslatedText(TranslationId.LoyaltyLevels_Grid_Chips));
                    default:
                        return FormatUtil.FormatCurrency(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, TurboPrize, CurrencyFormat.UserSettings);
                }
            }
        }
        /// <summary>
        /// Amount of the Turbo prize
        /// </summary>
        public decimal TurboPrize { get; set; }

        /// <summary>
        /// Display string for the number of days required for the Turbo prize.
        /// </summary>
        public string TurboPrizeDaysDisplay
        {
            get
            {
                // Shows the Turbo window as a range that starts right after Super Turbo ends; with
                // SuperTurboPrizeDays = 3 and TurboPrizeDays = 10 it reads "4 - 10 days".
                return string.Format("{0} - {1} {2}", SuperTurboPrizeDays + 1, TurboPrizeDays, new TranslatedText(TranslationId.LoyaltyLevels_Grid_Days));
            }
        }
        /// <summary>
        /// Number of days required to obtain the Turbo prize
        /// </summary>
        public int TurboPrizeDays { get; set; }

        /// <summary>
        /// Display string for the number of days until the Turbo prize expires
        /// </summary>
        public string TurboPrizeExpireDisplay
        {
            get
            {
                return TORRILOR.Util.FormatUtil.FormatTimeSpanForRewards(this.TurboPrizeExpire - DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Date of expiration of the Turbo Prize
        /// </summary>
        public DateTime TurboPrizeExpire
        {
            get
            {
                // TurboPrizeDays is counted from StartDate, not from the end of Super Turbo, so it
                // has to be at least SuperTurboPrizeDays for the Turbo window to exist at all.
                return this.StartDate.AddDays(this.TurboPrizeDays);
            }
        }

        /// <summary>
        /// Display string for the number of days until the Guaranteed prize expires
        /// </summary>
        public string GuaranteedPrizeExpireDisplay
        {
            get
            {
                // The Guaranteed prize never expires, so its expiry text is the same as its
                // "unlimited days" text.
                return this.GuaranteedPrizeDaysDisplay;
            }  
        }

        /// <summary>
        /// Display string for the number of days required for the Guaranteed prize.
        /// This will always be Unlimited
        /// </summary>
        public string GuaranteedPrizeDaysDisplay
        {
            get
            {
                return new TranslatedText(TranslationId.LoyaltyLevels_Grid_UnlimitedDays).ToString();
            }
        }

        /// <summary>
        /// Display string for the Guaranteed prize.
        /// </summary>
        public string GuaranteedPrizeDisplay
        {
            get
            {
                switch (PrizeType)
                {
                    case PrizeType.GoldChips:
                        return string.Format("{0} {1}", GuaranteedPrize, new TranslatedText(TranslationId.LoyaltyLevels_Grid_Chips));
                    default:
                        return FormatUtil.FormatCurrency(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, GuaranteedPrize, CurrencyFormat.UserSettings);
                }
            }
        }

        /// <summary>
        /// Amount of the Guaranteed prize
        /// </summary>
        public decimal GuaranteedPrize { get; set; }

        /// <summary>
        /// The current bonus type for this instance
        /// </summary>
        public BonusType CurrentBonus
        {
            get
            {
                // The checks run in order from shortest window to longest, and the boundaries are
                // inclusive. If TurboPrizeDays <= SuperTurboPrizeDays, Turbo is never returned.
                if (DateTime.UtcNow <= StartDate.AddDays(SuperTurboPrizeDays))
                    return BonusType.SuperTurbo;

                if (DateTime.UtcNow <= StartDate.AddDays(TurboPrizeDays))
                    return BonusType.Turbo;
                
                // Once both windows have passed, the Guaranteed prize applies for good.
                return BonusType.Guaranteed;
            }
        }

        /// <summary>
        /// The prize display for the current bonus
        /// </summary>
        public string CurrentPrizeDisplay
        {
            get
            {
                switch (CurrentBonus)
                {
                    case BonusType.SuperTurbo:
                        return SuperTurboPrizeDisplay;
                    case BonusType.Turbo:
                        return TurboPrizeDisplay;
                    case BonusType.Guaranteed:
                    default:
                        return GuaranteedPrizeDisplay;
                }
            }
        }

        /// <summary>
        /// The prize amount for the current bonus
        /// </summary>
        public decimal CurrentPrizeAmount
        {
            get
            {
                switch (CurrentBonus)
                {
                    case BonusType.SuperTurbo:
                        return SuperTurboPrize;
                    case BonusType.Turbo:
                        return TurboPrize;
                    case BonusType.Guaranteed:
                        return GuaranteedPrize;
                }

                // Only reached for a BonusType value outside the three handled above.
                return Decimal.Zero;
            }
        }
    }

    /// <summary>
    /// Describes the date, banked/completed, and the prize earned based on a loyalty level.
    /// </summary>
    public class LoyaltyLevelPrize
    {
        /// <summary>
        /// The date the bonus was earned
        /// </summary>
        public DateTime DateCompleted { get; set; }

        /// <summary>
        /// The level the player was on when the bonus was earned
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// The number of tiers required to earn this bonus
        /// </summary>
        public int TiersRequired { get; set; }

        /// <summary>
        /// The number of tiers achieved by the player to earn this bonus
        /// </summary>
        public int TiersCompleted { get; set; }

        /// <summary>
        /// The bonus type
        /// </summary>
        public BonusType BonusType { get; set; }

        /// <summary>
        /// The prize type, ie Chips, Real Money, etc
        /// </summary>
        public PrizeType PrizeType { get; set; }

        /// <summary>
        /// The prize amount, which will already be converted to local currency so we can just show the integer values.
        /// </summary>
        public Money Prize { get; set; }

        /// <summary>
        /// The pre-formatted prize value to use in the prize column.
        /// </summary>
        public string PrizeDisplay
        {
            get
            {
                if (this.PrizeType == PrizeType.GoldChips)
                {
                    // Gold chips are shown as a raw amount with no currency formatting.
                    return this.Prize.Amount.ToString();
                }
                else
                {
                    // ForceNative is used because Prize already holds its own currency, unlike the
                    // level details that use the base currency.
                    return TORRILOR.Util.FormatUtil.FormatCurrency(this.Prize, CurrencyFormat.ForceNative);
                }
            }
        }
    }
}
