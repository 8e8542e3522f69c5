/*
 * Keeps a table of currency records keyed by CurrencyCode, each holding a rate, symbol, name and
 * rounding rule, and converts amounts between them. Initialize empties the table, so records must
 * be filled through AddCurrency after it. Rates share one common reference, so GetRate takes their
 * ratio. Display currency and native mode are mirrored into the default GameOptionsProfile: native
 * mode goes together with a display currency of Unknown, and Convert then returns amounts
 * untouched unless told to ignore native mode. Changes to the display currency and the base
 * currency raise separate events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Game.Common
{
    public class CurrencyConversionService : BaseTORRILORService<CurrencyConversionService>
    {
        /// <summary>
        /// A currency missing from this table is never converted; Convert, GetRate and
        /// CompareByRate all treat it as a no-op.
        /// </summary>
        private readonly Dictionary<CurrencyCode, CurrencyRecord> m_Records;
        private CurrencyCode m_DisplayCurrency;
        private CurrencyCode m_BaseCurrency;
        private bool m_DisplayConversion;
        private bool m_IsNativeMode;
        private bool m_EnableConversionToCompare = true;
        private readonly WeakEvent m_BaseCurrencyChanged = new WeakEvent();

        public event EventHandler<EventArgs> OnDisplayCurrencyChanged;

        /// <summary>
        /// Handlers are held by a weak event, so a subscriber that never removes itself does not
        /// stay alive through this service.
        /// </summary>
        public event EventHandler<EventArgs> OnBaseCurrencyChanged
        {
            add
            {
                this.m_BaseCurrencyChanged.Add(value);
            }
            remove
            {
                this.m_BaseCurrencyChanged.Remove(value);
            }
        }

        public CurrencyConversionService()
            : base(false)
        {
            this.m_Records = new Dictionary<CurrencyCode, CurrencyRecord>();
        }

        /// <summary>
        /// Because the record table is emptied here, AddCurrency must run after Initialize.
        /// Assigning DisplayCurrency also writes the value back to the options and raises
        /// OnDisplayCurrencyChanged.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            this.Clear();

            var options = ServiceLocator.Get<GameOptionsManager>();
            if (options != null)
            {
                m_IsNativeMode = options.Default.General.IsCurrencyNativeMode;
                m_DisplayConversion = options.Default.General.DisplayConversion;
                DisplayCurrency = (m_IsNativeMode) ? CurrencyCode.Unknown : options.Default.General.DisplayCurrency;
            }
        }

        /// <summary>
        /// False in native mode, for XXX amounts, when the amount is already in the display
        /// currency, or when no display currency is set (Unknown).
        /// </summary>
        public bool ConversionRequired(CurrencyCode fromCurrency)
        {
            return (!IsNativeMode && fromCurrency != CurrencyCode.XXX && DisplayCurrency != fromCurrency && DisplayCurrency != CurrencyCode.Unknown);
        }

        public bool IsNativeMode
        {
            get
            {
                return m_IsNativeMode;
            }
            set
            {
                // Turning native mode on also resets DisplayCurrency to Unknown; turning it off
                // leaves the display currency as it is.
                m_IsNativeMode = value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.IsCurrencyNativeMode = value;
                // Assigning Unknown also raises OnDisplayCurrencyChanged and stores native mode as
                // true a second time.
                if (value)
                {
                    DisplayCurrency = CurrencyCode.Unknown;
                }
            }
        }

        public bool ContainsConversions
        {
            get
            {
                // A single record leaves nothing to convert between, so two or more are needed.
                return this.m_Records != null && this.m_Records.Count > 1;
            }
        }

        public CurrencyCode DisplayCurrency
        {
            get
            {
                return m_DisplayCurrency;
            }
            set
            {
                // Every assignment persists the value, derives native mode from it (Unknown means
                // native, any other code means not native) and raises OnDisplayCurrencyChanged,
                // even when the value is unchanged.
                m_DisplayCurrency = value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayCurrency = value;
                if (value == CurrencyCode.Unknown)
                {
                    ServiceLocator.Get<GameOptionsManager>().Default.General.IsCurrencyNativeMode = m_IsNativeMode = true;
                }
                else
                {
                    ServiceLocator.Get<GameOptionsManager>().Default.General.IsCurrencyNativeMode = m_IsNativeMode = false;
                }
                this.DisplayCurrencyChanged();
            }
        }

        public bool DisplayConversion
        {
            get
            {
                return this.m_DisplayConversion;
            }
            set
            {
                m_DisplayConversion = value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayConversion = value;
            }
        }

        public CurrencyCode BaseCurrency
        {
            get
            {
                return this.m_BaseCurrency;
            }
            set
            {
                // Not persisted to the options; it only raises the weak OnBaseCurrencyChanged
                // event.
                m_BaseCurrency = value;
                this.BaseCurrencyChanged();
            }
        }

        public CurrencyCode FallbackCurrency
        {
            get
            {
                return CurrencyCode.USD;
            }
        }

        public List<CurrencyRecord> SupportedCurrencies
        {
            get
            {
                // The list is new, but its entries are the stored records, so IsCurrent is updated
                // on them too, marking only the record that matches DisplayCurrency.
                List<CurrencyRecord> currencies = new List<CurrencyRecord>(this.m_Records.Values);
                foreach (CurrencyRecord currencyRecord in currencies)
                {
                    currencyRecord.IsCurrent = DisplayCurrency == currencyRecord.Currency;
                }
                return currencies;
            }
        }

        public bool SupportsCurrency(CurrencyCode code)
        {
            // XXX needs no record to count as supported.
            if (code == CurrencyCode.XXX)
            {
                return true;
            }
            if (this.m_Records.ContainsKey(code))
            {
                return true;
            }
            return false;
        }

        public string GetCurrencySymbol(CurrencyCode currency)
        {
            if (currency == CurrencyCode.XXX)
            {
                return string.Empty;
            }
            // Unregistered codes fall back to the static symbol table, then to the enum member
            // name.
            if (!this.m_Records.ContainsKey(currency))
            {
                if (CurrencySymbol.Symbols.ContainsKey(currency))
                {
                    return CurrencySymbol.Symbols[currency];
                }
                return currency.ToString();
            }
            return this.m_Records[currency].Symbol;
        }
        public string GetCurrencySymbol()
        {
            // XXX and Unknown have no usable symbol of their own here, so the base currency's
            // symbol is used instead.
            if (DisplayCurrency != CurrencyCode.XXX && DisplayCurrency != CurrencyCode.Unknown)
            {
                return GetCurrencySymbol(DisplayCurrency);
            }
            else
            {
                return GetCurrencySymbol(BaseCurrency);
            }
        }

        public string GetUserFriendlyName(CurrencyCode currency)
        {
            if (currency == CurrencyCode.XXX)
            {
                return "Play Money";
            }
            if (!this.m_Records.ContainsKey(currency))
            {
                return String.Empty;
            }
            return this.m_Records[currency].Name;
        }

        public decimal GetRate(CurrencyCode from, CurrencyCode to)
        {
            if (this.m_Records.ContainsKey(from) && this.m_Records.ContainsKey(to))
            {
                // Rates share one reference, so from→to equals to.Rate / from.Rate. With a from
                // rate of 2 and a to rate of 3 the result is 1.5, and Convert turns 10 into 15. A
                // zero rate for from throws DivideByZeroException. Returns 1 when either code is
                // unregistered.
                return ((1 / this.m_Records[from].Rate) * this.m_Records[to].Rate);
            }
            return 1;
        }

        public void AddCurrency(CurrencyCode code, string name, string symbol, RoundingMode mode, int decimalPlaces, decimal rate)
        {
            // An existing record is updated in place, so references already handed out by
            // SupportedCurrencies see the new values.
            if (!this.m_Records.ContainsKey(code))
            {
                this.m_Records.Add(code, new CurrencyRecord());
            }
            CurrencyRecord record = this.m_Records[code];
            record.Currency = code;
            record.Name = name;
            record.Symbol = symbol;
            record.RoundingMode = mode;
            record.DecimalPlaces = decimalPlaces;
            record.Rate = rate;
        }

        public Money Convert(CurrencyCode fromCurrency, CurrencyCode toCurrency, decimal amount)
        {
            // Respects native mode; call the four-argument overload with false to convert
            // regardless of it.
            return Convert(fromCurrency, toCurrency, amount, true);
        }

        public Money Convert(CurrencyCode fromCurrency, CurrencyCode toCurrency, decimal amount, bool checkNativeMode)
        {
            // When no conversion applies, the amount comes back unchanged and still tagged with
            // fromCurrency, so callers must check the Money's currency rather than assume
            // toCurrency.
            if ((this.IsNativeMode && checkNativeMode) || fromCurrency == toCurrency || !this.m_Records.ContainsKey(fromCurrency) || !this.m_Records.ContainsKey(toCurrency))
            {
                return new Money(fromCurrency, amount);
            }
            decimal money = amount * this.GetRate(fromCurrency, toCurrency);
            var record = this.m_Records[toCurrency];

            // Step size for the target's decimal places: DecimalPlaces 2 gives 0.01, and 0 gives
            // 1.
            decimal round = (decimal)Math.Pow(10d, -record.DecimalPlaces);

            switch (record.RoundingMode)
            {
                // With a step of 0.01, 1.234 becomes 123.4 + 0.9999 = 124.3999, floored to 124,
                // giving 1.24; an exact 1.23 stays 1.23.
                case RoundingMode.RoundUp:
                    //Round up
                    money = Math.Floor(money / round + 0.9999m) * round;
                    break;

                // With a step of 0.01, 1.239 becomes 1.23.
                case RoundingMode.RoundDown:
                    //Round down
                    money = Math.Floor(money / round) * round;
                    break;

                // Midpoints go to the even digit: 1.235 becomes 1.24, and 1.225 becomes 1.22.
                case RoundingMode.Banking:
                    //Banking rounding
                    money = Math.Round(money, record.DecimalPlaces, MidpointRounding.ToEven);
                    break;

                // Half-up rounding, also used for any unlisted mode: 1.235 becomes 123.5 + 0.5 =
                // 124, then 1.24, while 1.234 becomes 1.23.
                case RoundingMode.RoundUpToNearest:
                default:
                    //Round up to the nearest
                    money = Math.Floor(money / round + 0.5m) * round;
                    break;
            }
            return new Money(toCurrency, money);
        }

        public void Clear()
        {
            this.m_Records.Clear();
        }

        private void DisplayCurrencyChanged()
        {
            this.OnDisplayCurrencyChanged?.Invoke(this, EventArgs.Empty);
        }

        private void BaseCurrencyChanged()
        {
            this.m_BaseCurrencyChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Converts into FallbackCurrency (USD) while ignoring native mode, so amounts in different
        /// currencies can be compared on one scale; unregistered currencies come back unconverted.
        /// </summary>
        public decimal ConvertToCompare(CurrencyCode currencyCode, decimal amount)
        {
            if (!this.m_EnableConversionToCompare) return amount;

            return this.Convert(currencyCode, this.FallbackCurrency, amount, false).Amount;
        }

        internal void SetBaseCurrencyTo1To1Rate()
        {
            // Rescales every rate so the base currency's rate becomes 1. This keeps the ratios,
            // and so the GetRate results, apart from rounding to four decimals. It is skipped with
            // fewer than two records, with an unregistered base currency, or when the first rate-1
            // record found is already the base. Example: a base rate of 4 and another rate of 2
            // become 1 and 0.5.
            if (!this.ContainsConversions || !this.m_Records.ContainsKey(this.BaseCurrency)) return;

            var oneToOneCurrency = this.m_Records.FirstOrDefault(r => r.Value != null && r.Value.Rate == 1).Key;
            if (oneToOneCurrency == this.BaseCurrency) return;

            var baseChipRate = this.m_Records[this.BaseCurrency].Rate;
            foreach (var record in this.m_Records)
            {
                record.Value.Rate = Math.Round(record.Value.Rate / baseChipRate, 4);
            }
        }

        /// <summary>
        /// Orders by stored rate and returns 0 when either code is unregistered, so such codes
        /// compare equal to anything.
        /// </summary>
        public int CompareByRate(CurrencyCode currencyCode_1, CurrencyCode currencyCode_2)
        {
            if (!this.m_Records.ContainsKey(currencyCode_1) || !this.m_Records.ContainsKey(currencyCode_2)) return 0;

            return this.m_Records[currencyCode_1].Rate > this.m_Records[currencyCode_2].Rate ? 1 :
                this.m_Records[currencyCode_1].Rate == this.m_Records[currencyCode_2].Rate ? 0 : -1;
        }
    }
}
