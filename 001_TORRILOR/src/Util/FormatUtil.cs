/*
 * Turns money amounts, stakes, prizes, tournament costs, places, durations, dates, seat states,
 * limit and game types, and language codes into display strings, mostly by mapping enum values to
 * translated text. Currency text passes through the four-argument FormatCurrency, which reads the
 * CurrencyConversionService from the ServiceLocator and, depending on the CurrencyFormat, converts
 * to the display currency, keeps the native currency, or shows both. The stake, prize, entry,
 * addon, rebuy and buy-in formatters build their strings from FormatCurrency. The date formatters
 * move times onto the lobby's game clock when a lobby exists and read the 12/24-hour option from
 * the game options. The class keeps no state of its own, so results depend on the services,
 * options and culture current at the time of each call.
 */
#pragma warning disable 1591    // missing xml doc comment
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Util
{
    /// <summary>
    /// A set of methods for formating text-based display of commonly used values.
    /// </summary>
    public static class FormatUtil
    {
        /// <summary>
        /// Returns a pretty currency string.
        /// ex: "5 USD", "-5 USD", "0 INR"
        /// </summary>
        public static string FormatCurrency(CurrencyCode currency, decimal amount)
        {
            // WithoutConversion means an amount in a real currency other than the display currency
            // is converted before it is printed.
            return FormatCurrency(currency, amount, CurrencyFormat.WithoutConversion);
        }

        /// <summary>
        /// Returns a pretty currency string.
        /// ex: "5 USD", "-5 USD", "0 INR"
        /// </summary>
        public static string FormatCurrency(CurrencyCode currency, decimal amount, CurrencyFormat currencyFormat)
        {
            // Passes false for the simplified flag, so amounts are never rounded through this
            // overload.
            return FormatCurrency(currency, amount, currencyFormat, false);
        }

        /// <summary>
        /// Returns a pretty currency string.
        /// ex: "$5", "-$5", "*10"
        /// </summary>
        /// <param name='simpliedFormat'>Determines whether we should round off the amount if the currency passed in is not the display currency.</param>
        public static string FormatCurrency(CurrencyCode currency, decimal amount, CurrencyFormat currencyFormat, bool simpliedFormat)
        {
            // The service is fetched on every call, so a change of display currency shows up in
            // the next formatted string.
            var currencyService = ServiceLocator.Get<CurrencyConversionService>();

            // The UserSettings case applies only to a known currency other than the display
            // currency and other than XXX. Each branch inside it returns through a recursive call
            // with WithoutConversion or ForceNative, so the code below never handles UserSettings
            // from here. If the currency equals the display currency, a UserSettings request skips
            // this block and takes the native-symbol path at 93.
            if (currency != CurrencyCode.Unknown
                && currency != currencyService.DisplayCurrency
                && currency != CurrencyCode.XXX
                && currencyFormat == CurrencyFormat.UserSettings)
            {
                // Conversion is shown only outside native mode, with a known display currency, and
                // when the service reports that this currency needs conversion. Otherwise the
                // amount stays in its own currency at 71.
                if (!currencyService.IsNativeMode && currencyService.DisplayCurrency != CurrencyCode.Unknown && currencyService.ConversionRequired(currency))
                {
                    // When the user's general options ask for conversion display, the result is
                    // the converted text followed by the currency enum name and the native text in
                    // parentheses, for example "<converted> (EUR <native>)". The simplified flag
                    // is not passed on to these inner calls.
                    if (ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayConversion)
                    {
                        return string.Format(
                            "{0} ({1} {2})",
                            FormatCurrency(currency, amount, CurrencyFormat.WithoutConversion),
                            currency,
                            FormatCurrency(currency, amount, CurrencyFormat.ForceNative));
                    }

                    // Conversion is required but not displayed alongside, so only the converted
                    // amount is shown.
                    return FormatCurrency(currency, amount, CurrencyFormat.WithoutConversion);
                }

                // In native mode, or with no conversion needed, the amount keeps its own currency
                // symbol.
                return FormatCurrency(currency, amount, CurrencyFormat.ForceNative);
            }

            // The prefix holds the currency symbol, optionally preceded by the currency code. It
            // is placed in front of the number at 125, or becomes the culture's currency symbol at
            // 117.
            var prefix = String.Empty;

            if (currencyFormat == CurrencyFormat.WithoutConversion)
            {
                // Only a real currency other than the display one is converted. The local currency
                // and amount are replaced by the conversion result, so the rounding check at 100
                // and the MBC check at 113 see the converted currency.
                if (currency != currencyService.DisplayCurrency && currency != CurrencyCode.XXX && currency != CurrencyCode.Unknown)
                {
                    // Convert to the display currency
                    var converted = currencyService.Convert(currency, currencyService.DisplayCurrency, amount);
                    currency = converted.Currency;
                    amount = converted.Amount;
                    // The symbol is taken for the currency returned by the conversion, not the one
                    // passed in.
                    prefix = currencyService.GetCurrencySymbol(currency);
                }
                else
                {
                    // Covers the display currency itself, XXX and Unknown, none of which are
                    // converted.
                    prefix = currencyService.GetCurrencySymbol(currency);
                }
            }
            else
            {
                // Reached for ForceNative, ForceNativeWithCode, and UserSettings requests that
                // fell through from 52. All of these keep the original currency.
                prefix = currencyService.GetCurrencySymbol(currency);
                if (currencyFormat == CurrencyFormat.ForceNativeWithCode)
                {
                    // The enum name and a space go in front of the symbol, so a currency named EUR
                    // with symbol S gives the prefix "EUR S".
                    prefix = prefix.Insert(0, currency + " ");
                }
            }

            // Rounding applies only when the amount is still not in the display currency, the
            // display currency is known, and simplified output was asked for. Amounts of 2 or more
            // round to whole units using banker's rounding: 12.5 becomes 12 and 13.5 becomes 14.
            // Amounts from 0.1 up to 2 round to one decimal: 0.25 becomes 0.2 and 0.35 becomes
            // 0.4. Smaller and negative amounts are left unchanged.
            if (currency != currencyService.DisplayCurrency && currencyService.DisplayCurrency != CurrencyCode.Unknown && simpliedFormat)
            {
                // Round converted amount to match display currency rounding logic.
                if (amount >= 2.0m)
                {
                    amount = Math.Round(amount, 0, MidpointRounding.ToEven);
                }
                else if (amount >= 0.1m)
                {
                    amount = Math.Round(amount * 10, 0, MidpointRounding.ToEven) / 10;
                }
            }

            // MBC amounts use the current culture's currency formatting, with the symbol replaced
            // by the prefix. The NumberFormatInfo is cloned so the culture's own formats are not
            // modified.
            if (currency == CurrencyCode.MBC)
            {
                var culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                var nf = (NumberFormatInfo) culture.NumberFormat.Clone();
                nf.CurrencySymbol = prefix;
                // With .NET currency pattern 3 for positive values and pattern 8 for negative
                // values, the symbol follows the number after a space and the minus sign precedes
                // the number. The C2 format then prints exactly two decimals.
                nf.CurrencyNegativePattern = 8;
                nf.CurrencyPositivePattern = 3;

                return string.Format(nf, "{0:C2}", amount);
            }
            else
            {
                // Any fractional part selects two decimals with group separators; otherwise a
                // grouped whole number is printed. In an invariant-style culture, 1234.5 gives
                // prefix + "1,234.50" and 1234 gives prefix + "1,234". For -5.5 the fraction test
                // is -5.5 - (-6) = 0.5, so decimals are used. The minus sign comes from the number
                // format and therefore appears after the prefix.
                return amount - Math.Floor(amount) > 0 ? string.Format("{0}{1:#,0.00}", prefix, amount) : string.Format("{0}{1:#,0.}", prefix, amount);
            }
        }

        /// <summary>
        /// Returns a pretty currency string.
        /// ex: "$5", "-$5", "*10"
        /// </summary>
        public static string FormatCurrency(Money money)
        {
            // Unpacks the Money and formats it WithoutConversion.
            return FormatCurrency(money.Currency, money.Amount);
        }

        /// <summary>
        /// Returns a pretty currency string.
        /// ex: "$5", "-$5", "*10"
        /// </summary>
        public static string FormatCurrency(Money money, CurrencyFormat currencyFormat)
        {
            // Unpacks the Money and keeps the requested format.
            return FormatCurrency(money.Currency, money.Amount, currencyFormat);
        }

        /// <summary>
        /// Returns a pretty display of a stake.
        /// </summary>
        public static string FormatStake(Stake stake, PokerLimitType limit)
        {
            // Omits the ante, shows amounts converted to the display currency, applies no rounding
            // and treats the table as a non-tournament table.
            return FormatStake(stake, limit, false, CurrencyFormat.WithoutConversion, false);
        }

        /// <summary>
        /// Returns a pretty display of a stake.
        /// </summary>
        public static string FormatStake(Stake stake, PokerLimitType limit, bool showAnte)
        {
            return FormatStake(stake, limit, showAnte, CurrencyFormat.WithoutConversion, false);
        }

        /// <summary>
        /// Returns a pretty display of a stake.
        /// </summary>
        public static string FormatStake(Stake stake, PokerLimitType limit, bool showAnte, CurrencyFormat currencyFormat, bool simplifiedFormat)
        {
            // Formats the stake as a non-tournament table, so fixed-limit stakes show Low/High.
            return FormatStake(stake, limit, showAnte, currencyFormat, simplifiedFormat, false);
        }

        /// <summary>
        /// Returns a pretty display of a stake.
        /// </summary>
        public static string FormatStake(Stake stake, PokerLimitType limit, bool showAnte, CurrencyFormat currencyFormat, bool simplifiedFormat, bool isTournamentTable)
        {
            var result = String.Empty;
            // Set only on the UserSettings path. It controls whether the native stake is appended
            // in parentheses at 216.
            var displayConversion = false;
            var cf = currencyFormat;
            var currencyService = ServiceLocator.Get<CurrencyConversionService>();
            // Under UserSettings with conversion required, every amount is printed converted to
            // the display currency. The native form is then added as one suffix at 216 instead of
            // once per amount. If no conversion is required, cf stays UserSettings and each
            // FormatCurrency call handles it.
            if (cf == CurrencyFormat.UserSettings && currencyService.ConversionRequired(stake.Currency))
            {
                cf = CurrencyFormat.WithoutConversion;
                displayConversion = currencyService.DisplayConversion;
            }
            
            			//This is a special case that is needed for a spin & go.  There is only an ante amount.
            if (stake.Low <= Decimal.Zero && stake.High <= Decimal.Zero && stake.Ante > Decimal.Zero)
            {
            	// An ante-only stake returns here, before the ante suffix and the native suffix,
            	// so showAnte and the conversion display have no effect for it.
            	result = String.Format(
            		"{0}",
            		FormatCurrency(stake.Currency, stake.Ante, cf, simplifiedFormat));
            	return result;
            }

            //This is a special case that is needed for the structure 1/5/10(20)/10 
            if (limit == PokerLimitType.FixedLimit && isTournamentTable == false)
            {
                // Non-tournament fixed-limit tables show Low/High. For example, Low 1 and High 2
                // give "<1>/<2>".
                result = String.Format(
                    "{0}/{1}",
                    FormatCurrency(stake.Currency, stake.Low, cf, simplifiedFormat),
                    FormatCurrency(stake.Currency, stake.High, cf, simplifiedFormat));
            }
            else
            {
                // All other cases show SmallBlind/Low. This includes fixed-limit tournament
                // tables. For example, small blind 0.5 and Low 1 give "<0.50>/<1>".
                result = String.Format(
                    "{0}/{1}",
                    FormatCurrency(stake.Currency, stake.SmallBlind, cf, simplifiedFormat),
                    FormatCurrency(stake.Currency, stake.Low, cf, simplifiedFormat));
            }
            
            // The ante is appended after an untranslated " Ante " literal, and only when it is
            // positive.
            if (showAnte && stake.Ante > Decimal.Zero)
            {
                result = result + " Ante " + FormatCurrency(stake.Currency, stake.Ante, cf, simplifiedFormat);
            }

            if (displayConversion)
            {
                // The recursive call uses ForceNative, which is not UserSettings, so the inner
                // call leaves displayConversion false and the recursion stops after one level. The
                // result reads, for example, "<converted stake> (EUR <native stake>)".
                result += string.Format(" ({0} {1})", stake.Currency, FormatStake(stake, limit, showAnte, CurrencyFormat.ForceNative, simplifiedFormat));
            }

            return result;
        }

        /// <summary>
        /// Returns a pretty display of a tournament prize, defaults to freeroll.
        /// </summary>
        public static string FormatPrize(TournamentPrize prize)
        {
            var format = String.Empty;

            switch (prize.WinType)
            {
                case WinType.TEXT:
                    // Falls back to the second description only when Description equals the empty
                    // string. A null Description is returned as it is.
                    if (prize.Description != String.Empty)
                    {
                        format = prize.Description;
                    }
                    else
                    {
                        format = prize.SecondPrizeDescription;
                    }
                    
                    break;
                case WinType.CAKESLICES:
                    // The TranslatedText is assigned to a string, which relies on its conversion
                    // to string. The gold chip count is passed as the translation's argument.
                    format = new TranslatedText(TranslationId.PrizePool_GoldChips, prize.GoldChips);
                    break;
                case WinType.CASH:
                    // Cash prizes go through the Money overload, so they are converted to the
                    // display currency.
                    format = FormatCurrency(prize.Amount);
                    break;
                case WinType.TICKET:
                    format = new TranslatedText(TranslationId.PrizePool_Ticket);
                    break;
                case WinType.GOLDCARDS:
                    format = new TranslatedText(TranslationId.PrizePool_GoldCard);
                    break;
                default:
                    // Any other win type is shown as a dash.
                    format = "-";
                    break;
            }

            return format;
        }

        /// <summary>
        /// Returns a pretty representation of a numeric place. 
        /// ex: 1 -> 1st, 2 -> 2nd, 5 -> 5th
        /// </summary>
        public static string FormatPlace(int placeNo)
        {
            // Zero and negative places return an empty string.
            var stringResult = String.Empty;

            if (placeNo >= 1)
            {
                var placeText = placeNo.ToString();

                // The last digit and the tens digit pick the suffix, and a tens digit of 1 forces
                // the fourth suffix. For 112: last digit 2, (12 - 2) / 10 = 1, giving "112" + TH.
                // For 22: tens digit 2, giving ND. For 101: (1 - 1) / 10 = 0, giving ST.
                var lastDigit = placeNo % 10;

                var nextToLastDigit = (placeNo % 100 - lastDigit) / 10;

                if (lastDigit == 1 && nextToLastDigit != 1)
                {
                    // The suffixes come from translations, so the appended text depends on the
                    // active language.
                    stringResult = placeText + Translator.Translate(TranslationId.Numbers_Trailing_ST);
                }
                else if (lastDigit == 2 && nextToLastDigit != 1)
                {
                    stringResult = placeText + Translator.Translate(TranslationId.Numbers_Trailing_ND);
                }
                else if (lastDigit == 3 && nextToLastDigit != 1)
                {
                    stringResult = placeText + Translator.Translate(TranslationId.Numbers_Trailing_RD);
                }
                else
                {
                    stringResult = placeText + Translator.Translate(TranslationId.Numbers_Trailing_TH);
                }
            }

            return stringResult;
        }


        /// <summary>
        /// Each listed game type gets its translated name, and any other value falls back to the
        /// enum's name.
        /// </summary>
        public static string FormatShortGameType(PokerGameType gameType)
        {
            switch (gameType)
            {
                case PokerGameType.TexasHoldem:
                    return Translator.Translate(TranslationId.GameTypes_TexasHoldem);
                case PokerGameType.Omaha:
                    return Translator.Translate(TranslationId.GameTypes_Omaha);
                case PokerGameType.OmahaHiLo:
                    return Translator.Translate(TranslationId.GameTypes_OmahaHiLo);
                case PokerGameType.Telesina:
                    return Translator.Translate(TranslationId.GameTypes_Telesina);
                case PokerGameType.SevenCardStud:
                    return Translator.Translate(TranslationId.GameTypes_SevenCardStud);
                case PokerGameType.SevenCardStudHiLo:
                    return Translator.Translate(TranslationId.GameTypes_SevenCardStudHiLo);
            }

            return gameType.ToString();
        }

        public static string FormatTournamentState(TournamentState state)
        {
            // The translation is chosen from the enum value itself.
            return Translator.TranslateEnum(state);
        }

        #region Time Formatting

        /// <summary>
        /// Handles converting a time span into a well-formated specified string.
        /// </summary>
        public static string FormatTimeSpan(TimeSpan span)
        {
            // Uses the TimeSpan's Hours, Minutes and Seconds components. With any hours the result
            // is zero-padded "hh:mm:ss", for example 1h 2m 3s gives "01:02:03". With minutes only
            // it is "mm:ss". Otherwise it is the bare seconds, for example "7".
            if (span.Hours > 0)
            {
                return string.Format("{0}:{1}:{2}", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }
            else if (span.Minutes > 0)
            {
                return string.Format("{0}:{1}", span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }
            return string.Format("{0}", span.Seconds.ToString());
        }

        public static string FormatTimeSpanWithUnits(TimeSpan timeSpan)
        {
            if (timeSpan.Days > 0)
            {
                // When there are whole days, all three of days, hours and minutes are printed,
                // including zero values, with plural labels. For example, 1 day 0 hours 5 minutes
                // gives "1 <days> 0 <hours> 5 <minutes>".
                return string.Format(
                    "{0} {1} {2} {3} {4} {5}",
                    timeSpan.Days,
                    Translator.Translate(TranslationId.DateTime_Days),
                    timeSpan.Hours,
                    Translator.Translate(TranslationId.DateTime_Hours),
                    timeSpan.Minutes,
                    Translator.Translate(TranslationId.DateTime_Minutes));
            }
            else if (timeSpan.Hours > 0 && timeSpan.Minutes > 0)
            {
                // The hours and minutes pair is shown only when both are nonzero. An exact number
                // of hours drops to the hours-only branch.
                return string.Format(
                    "{0} {1} {2} {3}",
                    timeSpan.Hours,
                    Translator.Translate(TranslationId.DateTime_Hours),
                    timeSpan.Minutes,
                    Translator.Translate(TranslationId.DateTime_Minutes));
            }
            else if (timeSpan.Hours > 0)
            {
                return string.Format("{0} {1}", timeSpan.Hours, Translator.Translate(TranslationId.DateTime_Hours));
            }
            else if (timeSpan.Minutes > 0)
            {
                return string.Format("{0} {1}", timeSpan.Minutes, Translator.Translate(TranslationId.DateTime_Minutes));
            }
            else if (timeSpan.Seconds > 1)
            {
                // Only more than one second uses the plural label, and seconds are reached only
                // when days, hours and minutes are all zero.
                return string.Format("{0} {1}", timeSpan.Seconds, Translator.Translate(TranslationId.DateTime_Seconds));
            }
            else
            {
                // Zero, one and negative seconds all take the singular label, so an empty span
                // gives "0 <second>".
                return string.Format("{0} {1}", timeSpan.Seconds, Translator.Translate(TranslationId.DateTime_Second));
            }
        }

		/// <summary>
		/// Shows only the largest nonzero unit among days, hours and minutes, with no remainder.
		/// For example, 2 days 5 hours gives "2 &lt;days&gt;". Spans under a minute, and negative
		/// spans, show the expired text.
		/// </summary>
		public static string FormatTimeSpanForRewards(TimeSpan timeSpan)
		{
            if (timeSpan.Days > 0)
            {
                return string.Format(
                    "{0} {1}",
                    timeSpan.Days,
                    Translator.Translate(TranslationId.DateTime_Days));
            }
            else if (timeSpan.Hours > 0)
            {
                return string.Format(
                    "{0} {1}",
                    timeSpan.Hours,
                    Translator.Translate(TranslationId.DateTime_Hours));
            }
            else if (timeSpan.Minutes > 0)
            {
                return string.Format(
                    "{0} {1}",
                    timeSpan.Minutes,
                    Translator.Translate(TranslationId.DateTime_Minutes));
            }
            else
            {
                return string.Format(
                    "{0}",
                    Translator.Translate(TranslationId.LoyaltyLevels_Grid_Expired));
            }
            
		}

		/// <summary>
        /// Converts a datetime to a string, adjusting for the players' local timezone.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string FormatDate(DateTime date)
        {
            // MinValue is treated as "no date" and gives an empty string.
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }
            // Without a lobby, the local clock is compared to the date as given. With a lobby,
            // both are moved to local time through the game clock so that they are comparable.
            var now = DateTime.Now;
            var lobby = BaseTORRILORService<GameLobby>.FromService;
            if (lobby != null)
            {
                now = lobby.GameClock.LocalTime;
                date = lobby.GameClock.GameToLocal(date);
            }
            // Only future dates get relative wording. The current moment and past dates use the
            // month-and-day form at the end.
            if (now < date)
            {
                // eg. today at 5:04 PM today
                var d = date - now;
                // Under a minute, the seconds component is shown with a singular or plural label.
                // For example, 45.3 seconds gives "45 <seconds>".
                if (d.TotalMinutes < 1.0)
                {
                    return string.Concat(d.Seconds, " ", (d.Seconds == 1) ? Translations.DateTime_Second : Translations.DateTime_Seconds);
                }
                // Under an hour, the Minutes component equals the whole minutes remaining,
                // labelled singular only for exactly 1.
                if (d.TotalMinutes < 60.0)
                {
                    return string.Concat(d.Minutes, " ", (d.Minutes == 1) ? Translations.DateTime_Minute : Translations.DateTime_Minutes);
                }
                // The date counts as today when it falls before the next local midnight. At 22:30
                // there are 1.5 hours left, so 23:40 (1h 10m ahead) is "today", while 00:10 is
                // not.
                if (d.TotalHours < (now.Date.AddDays(1.0) - now).TotalHours)
                {
                    return Translations.DateTime_Today + " " + date.ToString(GetTimeFormatString());
                }
                // Later dates within a week show the abbreviated weekday plus the time.
                if (d.TotalDays < 7.0)
                {
                    return date.ToString("ddd, " + GetTimeFormatString());
                }
            }
            // eg. Dec 12 7:34 PM
            return date.ToString("MMM d " + GetTimeFormatString());
        }

        /// <summary>
        /// With the 12-hour option, the Chinese culture puts the AM/PM designator before the time
        /// and other cultures put it after. Otherwise a 24-hour "HH:mm" format is used. The option
        /// is read on every call.
        /// </summary>
        static string GetTimeFormatString()
        {
            return BaseTORRILORService<GameOptionsManager>.FromService.Default.General.TimeFormat == TimeFormat.Format_12Hours
                ? CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? "tt hh:mm" : "hh:mm tt"
                : "HH:mm";
        }

        /// <summary>
        /// Converts a datetime to a string optimized for showing the date of a future tournament.
        /// If the date is not set, the 'Start Time' is returned.
        /// Otherwise, the result is passed through 'FormatDate'
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string FormatTournamentStartDate(DateTime date)
        {
            if(date == DateTime.MinValue) 
            {
                // An unset start date shows the translated start-time label instead of an empty
                // string.
                return Translator.Translate(TranslationId.DateTime_SitnGoStartTime);
            } 
            // Any set date is formatted exactly as FormatDate would format it.
            return FormatDate(date);
        }

        /// <summary>
        /// Converts a datetime to a string optimized for showing the date of a future tournament.
        /// If the date is not set, the 'Start Time' is returned.
        /// The friendly time is always in HH:mm format.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string FormatTournamentStartDateTooltip(DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return Translator.Translate(TranslationId.DateTime_SitnGoStartTime);
            }
            var now = DateTime.Now;
            // Gets the lobby from the ServiceLocator and then applies the same game-clock
            // adjustment as FormatDate.
            var lobby = ServiceLocator.Get<GameLobby>();
            if (lobby != null)
            {
                now = lobby.GameClock.LocalTime;
                date = lobby.GameClock.GameToLocal(date);
            }
            if (now < date)
            {
                // The hours left until local midnight are computed once and used by both tests
                // below.
                var hoursTillTomorrow = (now.Date.AddDays(1.0) - now).TotalHours;


                // eg. today at 5:04 PM today
                var d = date - now;
                // Within the hour the text is "today" unless midnight falls in between, and then
                // the weekday form is used. At 23:30 there are 0.5 hours left, so an event at
                // 00:10 (0.67 hours ahead) gets the weekday form.
                if (d.TotalMinutes < 60.0)
                {
                    if (d.TotalHours < hoursTillTomorrow)
                    {
                        return Translations.DateTime_Today + " " + date.ToString(GetTimeFormatString());
                    }
                    if (d.TotalDays < 7.0)
                    {
                        return date.ToString("ddd, " + GetTimeFormatString());
                    }
                }
                else //Greater than one hour! 
                {
                    // An hour or more ahead shows the duration's day, hour and minute components
                    // with the singular day and hour labels, including zeros. For example, 3h 20m
                    // gives "0 <day>, 3 <hour>, 20 <minutes>".
                    return string.Format(
                        "{0} {1}, {2} {3}, {4} {5}",
                        d.Days,
                        Translator.Translate(TranslationId.DateTime_Day),
                        d.Hours,
                        Translator.Translate(TranslationId.DateTime_Hour),
                        d.Minutes,
                        Translator.Translate(TranslationId.DateTime_Minutes));
                }

            }
            // eg. Dec 12 7:34 PM
            return date.ToString("MMM d " + GetTimeFormatString());
        }
        #endregion

        /// <summary>
        /// Converts a time span from minutes to days/hours/minutes.
        /// </summary>
        /// <param name="MinsLeft"></param>
        /// <returns></returns>
        public static string FormatMinsLeft(int MinsLeft)
        {
            // Integer division splits the total into days, hours of the day, and leftover minutes.
            // For example, 1501 gives 1 day, 1 hour and 1 minute, shown as "1 <day>, 1 <hour>, 1
            // <minute>".
            var sb = new StringBuilder();
            int minsLeft = MinsLeft % 60;
            int hours = (MinsLeft / 60) % 24;
            int days = (MinsLeft / 60 / 24);
            if (days == 1)
            {
                sb.Append(days + " " + Translator.Translate(TranslationId.DateTime_Day));
            }
            else if (days > 1)
            {
                sb.Append(days + " " + Translator.Translate(TranslationId.DateTime_Days));
            }

            // A comma follows the days only when hours or minutes come after them, so 1440 gives
            // just "1 <day>".
            if (sb.Length > 0)
            {
                if (hours > 0 || minsLeft > 0)
                {
                    sb.Append(", ");
                }
            }

            // The separator at 577 is added only after something was already written, so 60 gives
            // "1 <hour>" with no trailing comma.
            if (hours == 1)
            {
                sb.Append("1" + " " + Translator.Translate(TranslationId.DateTime_Hour));
            }
            else if (hours > 1)
            {
                sb.Append(hours + " " + Translator.Translate(TranslationId.DateTime_Hours));
            }

            if (sb.Length > 0 && minsLeft > 0)
            {
                sb.Append(", ");
            }

            if (minsLeft == 1)
            {
                sb.Append("1" + " " + Translator.Translate(TranslationId.DateTime_Minute));
            }
            else if (minsLeft > 1)
            {
                sb.Append(minsLeft + " " + Translator.Translate(TranslationId.DateTime_Minutes));
            }
            // Less than one minute
            else if (minsLeft == 0 && sb.Length == 0)
            {
                // Zero minutes gives "<1 <minute>". A negative input leaves all parts negative,
                // none of the branches match, and the result is an empty string.
                sb.Append("<1" + " " + Translator.Translate(TranslationId.DateTime_Minute));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a string for the limit type that is used in situation where space is constrained.
        /// </summary>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static string FormatShortLimitType(PokerLimitType limit)
        {
            // Uses the abbreviated limit labels, and unlisted values fall back to the enum's name.
            switch (limit)
            {
                case PokerLimitType.NoLimit:
                    return Translator.Translate(TranslationId.GameLimits_Short_NoLimit);
                case PokerLimitType.PotLimit:
                    return Translator.Translate(TranslationId.GameLimits_Short_PotLimit);
                case PokerLimitType.FixedLimit:
                    return Translator.Translate(TranslationId.GameLimits_Short_FixedLimit);
            }

            return limit.ToString();
        }

        /// <summary>
        /// Returns a string for the limit type that is used in situation where space is constrained.
        /// </summary>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static string FormatLimitType(PokerLimitType limit)
        {
            // Uses the full, non-abbreviated translation ids, and unlisted values fall back to the
            // enum's name.
            switch (limit)
            {
                case PokerLimitType.NoLimit:
                    return Translator.Translate(TranslationId.GameLimits_NoLimit);
                case PokerLimitType.PotLimit:
                    return Translator.Translate(TranslationId.GameLimits_PotLimit);
                case PokerLimitType.FixedLimit:
                    return Translator.Translate(TranslationId.GameLimits_FixedLimit);
            }

            return limit.ToString();
        }

        /// <summary>
        /// Returns a string representing the name of a TournamentRuleGroup. Useful for displaying group names in lists.
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static string FormatTournamentRuleGroup(TournamentRuleGroup group)
        {
            // Maps each rule group to its section header text, and unlisted groups fall back to
            // the enum's name.
            switch (group)
            {
                case TournamentRuleGroup.General:
                    return Translator.Translate(TranslationId.TournamentLobby_TournamentRuleGeneralGroupHeader);
                case TournamentRuleGroup.ExtraTime:
                    return Translator.Translate(TranslationId.TournamentLobby_TournamentRuleExtraTimeGroupHeader);
                case TournamentRuleGroup.RnA:
                    return Translator.Translate(TranslationId.TournamentLobby_TournamentRuleRebuyAddonGroupHeader);
            }

            return group.ToString();
        }

        public static string FormatTournamentAddonCost(TournamentAddon addon, CurrencyFormat currencyFormat)
        {
            // A freeroll addon cost is printed in XXX with the default format. XXX is excluded
            // from conversion, so the amount keeps its own symbol.
            if (addon.EntryType == EntryType.FREEROLL)
            {
                    return FormatCurrency(CurrencyCode.XXX, addon.AddonCost);
            }
            else if (addon.EntryType == EntryType.TICKET || addon.EntryType == EntryType.TICKETCASH || addon.EntryType == EntryType.CASH)
            {
                // Ticket and cash addons show cost plus fee when the fee is positive, both in the
                // requested currency format.
                if (addon.AddonFee > 0)
                {
                        return String.Format("{0} + {1}", FormatCurrency(addon.Currency, addon.AddonCost, currencyFormat), FormatCurrency(addon.Currency, addon.AddonFee, currencyFormat));
                }
                else
                {
                        return FormatCurrency(addon.Currency, addon.AddonCost, currencyFormat);
                }
            }
            else if (addon.EntryType == EntryType.CAKESLICES)
            {
                // Chip-based addons show the entry chip count with the abbreviated singular or
                // plural label.
                return String.Format("{0} {1}", addon.EntryGoldChips, PluralChips(addon.EntryGoldChips, true));
            }
            else if (addon.EntryType == EntryType.GOLDCARDS)
            {
                return String.Format("{0} {1}", addon.GoldCardCount, PluralGoldCard(addon.GoldCardCount, true));
            }

            // Any other entry type returns an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Same layout as the addon formatter, with every amount and count multiplied by multiple.
        /// For example, cost 10, fee 1 and multiple 3 give "&lt;30&gt; + &lt;3&gt;".
        /// </summary>
        public static string FormatTournamentRebuyCost(TournamentRebuy rebuy, int multiple, CurrencyFormat currencyFormat)
        {
            if (rebuy.EntryType == EntryType.FREEROLL)
            {
                return FormatCurrency(CurrencyCode.XXX, rebuy.RebuyCost * multiple);
            }
            else if (rebuy.EntryType == EntryType.TICKET || rebuy.EntryType == EntryType.TICKETCASH || rebuy.EntryType == EntryType.CASH)
            {
                if (rebuy.RebuyFee > 0)
                {
                    return String.Format("{0} + {1}", FormatCurrency(rebuy.Currency, rebuy.RebuyCost * multiple, currencyFormat), FormatCurrency(rebuy.Currency, rebuy.RebuyFee * multiple, currencyFormat));
                }
                else
                {
                    return FormatCurrency(rebuy.Currency, rebuy.RebuyCost * multiple, currencyFormat);
                }
            }
            else if (rebuy.EntryType == EntryType.CAKESLICES)
            {
                // The plural form is chosen on the multiplied count, so 1 chip times 2 uses the
                // plural label.
                return String.Format("{0} {1}", rebuy.EntryGoldChips * multiple, PluralChips(rebuy.EntryGoldChips * multiple, true));
            }
            else if (rebuy.EntryType == EntryType.GOLDCARDS)
            {
                return String.Format("{0} {1}", rebuy.GoldCardCount * multiple, PluralGoldCard(rebuy.GoldCardCount * multiple, true));
            }

            return String.Empty;
        }

        public static string FormatTournamentEntryCost(TournamentEntry entry)
        {
            // Defaults to converted amounts, no rounding, and buy-in and fee shown separately.
            return FormatTournamentEntryCost(entry, CurrencyFormat.WithoutConversion, false, false);
        }
        
        public static string FormatTournamentEntryCost(TournamentEntry entry, CurrencyFormat currencyFormat, bool simpliedFormat)
        {
        	return FormatTournamentEntryCost(entry, currencyFormat, simpliedFormat, false);
        }

        /// <summary>
        /// Returns a pretty representation of a tournament entry cost.
        /// </summary>
        public static string FormatTournamentEntryCost(TournamentEntry entry, CurrencyFormat currencyFormat, bool simpliedFormat, bool onlyTotal)
        {
            // Freeroll and ticket entries show only a translated label and no amount.
            if (entry.EntryType == EntryType.FREEROLL)
            {
                return Translator.Translate(TranslationId.TournamentBuyIn_Freeroll);
            }
            else if (entry.EntryType == EntryType.TICKET)
            {
                return Translator.Translate(TranslationId.TournamentBuyIn_Ticket);
            }
            else if (entry.EntryType == EntryType.TICKETCASH || entry.EntryType == EntryType.CASH)
            {
            	if(onlyTotal)
            	{
            		// With onlyTotal the buy-in and fee are summed before formatting. For example,
            		// 10 + 1 is formatted as one amount of 11.
            		return FormatCurrency(entry.Currency, entry.EntryBuyIn + entry.EntryFee, currencyFormat, simpliedFormat);            		
            	}
            	
                // A zero or negative fee is left out and only the buy-in is shown.
                if (entry.EntryFee > 0)
                {
                        return String.Format("{0} + {1}", FormatCurrency(entry.Currency, entry.EntryBuyIn, currencyFormat, simpliedFormat), FormatCurrency(entry.Currency, entry.EntryFee, currencyFormat, simpliedFormat));
                }
                else
                {
                        return FormatCurrency(entry.Currency, entry.EntryBuyIn, currencyFormat, simpliedFormat);
                }
            }
            else if (entry.EntryType == EntryType.CAKESLICES)
            {
            	if(onlyTotal)
            	{
            		// The chip total is prefixed with "x", so 5 + 1 chips give "x6".
            		return String.Format("x{0}", (entry.EntryGoldChips + entry.EntryFeeGoldChips));
            	}
            	
                if (entry.EntryFeeGoldChips > 0)
                {
                    // Separate chip parts read "x5 + 1", without a label.
                    return String.Format("x{0} + {1}", entry.EntryGoldChips, entry.EntryFeeGoldChips);
                }
                else
                {
                    return String.Format("x{0}", entry.EntryGoldChips);
                }
            }
            else if (entry.EntryType == EntryType.GOLDCARDS)
            {
                // The text comes entirely from the gold card collection's own string form.
                return entry.GoldCardCollection.ToString();
            }

            // Any other entry type returns an empty string.
            return String.Empty;
        }


        /// <summary>
        /// These pluralization methods will always return the singular form when the given quantity is one. Otherwise, they will return the plural form.
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public static string PluralChips(decimal quantity)
        {
            return PluralChips(quantity, false);
        }

        public static string PluralChips(decimal quantity, bool shortForm)
        {
            // Only exactly 1 is singular. Zero, fractions and negative values take the plural
            // form.
            if (quantity == 1)
            {
                return Translator.Translate(shortForm ? TranslationId.EntryType_Abbreviation_GoldChip : TranslationId.EntryType_GoldChip);
            }
            else
            {
                return Translator.Translate(shortForm ? TranslationId.EntryType_Abbreviation_MultipleGoldChip : TranslationId.EntryType_MultipleGoldChip);
            }
        }

        public static string PluralGoldCard(decimal quantity)
        {
            return PluralGoldCard(quantity, false);
        }

        public static string PluralGoldCard(decimal quantity, bool shortForm)
        {
            // Only exactly 1 is singular. Zero, fractions and negative values take the plural
            // form.
            if (quantity == 1)
            {
                return Translator.Translate(shortForm ? TranslationId.EntryType_Abbreviation_GoldCard : TranslationId.EntryType_GoldCard);
            }
            else
            {
                return Translator.Translate(shortForm ? TranslationId.EntryType_Abbreviation_MultipleGoldCard : TranslationId.EntryType_MultipleGoldCard);
            }
        }

        /// <summary>
        /// Formats the duration of event using natural language.
        /// I.e. 3.5 seconds will be "less than a minute ago", 48.56 hours will give the day of the week.
        /// </summary>
        public static string FormatLooseDurationString(DateTime earlierTime, DateTime laterTime)
        {
            // The duration is laterTime minus earlierTime. If the arguments are swapped the
            // duration is negative and the text is "less than a minute ago".
            TimeSpan duration = laterTime - earlierTime;
            if (duration.TotalSeconds < 60)
            {
                return new TranslatedText(TranslationId.FormatUtilities_LessThanOneMinuteAgo);
            }
            else if (duration.TotalSeconds < (2 * 60))
            {
                return new TranslatedText(TranslationId.FormatUtilities_AboutMinuteAgo);
            }
            else if (duration.TotalMinutes < 60)
            {
                // TotalMinutes is truncated, so 59.9 minutes inserts 59 into the translated
                // format.
                return String.Format(new TranslatedText(TranslationId.FormatUtilities_SomeMinutesAgo), (int)duration.TotalMinutes);
            }
            else if (duration.TotalHours < 24)
            {
                // Hours are truncated. An "s" is passed as the second argument unless the count is
                // exactly 1, and the translated format decides whether it is used.
                return String.Format(new TranslatedText(TranslationId.FormatUtilities_SomeHoursAgo), (int)duration.TotalHours, (int)duration.TotalHours != 1 ? "s" : String.Empty);
            }
            else if (duration.TotalDays < 7)
            {
                // Between one and seven days the weekday name of the earlier time is shown,
                // formatted in the current culture.
                return String.Format(new TranslatedText(TranslationId.FormatUtilities_SomeTimeAgoLongFormat), earlierTime.ToString("dddd"));
            }
            else
            {
                // A week or more shows the earlier time's short date in the current culture.
                return String.Format(new TranslatedText(TranslationId.FormatUtilities_SomeTimeAgoShortFormat), earlierTime.ToShortDateString());
            }
        }

        /// <summary>
        /// Format pokerseat state based on state value flags.
        /// </summary>
        /// <returns>a string with formatted state</returns>
        public static string FormatPokerSeatState(PokerSeatState state)
        {
            // The switch matches single values exactly, so a value that combines several flags
            // matches no case and gives an empty string.
            switch (state)
            {
                case PokerSeatState.Empty:
                    return Translator.Translate(TranslationId.GameSeatStates_Empty);
                case PokerSeatState.Unavailable:
                    return Translator.Translate(TranslationId.GameSeatStates_Unavailable);
                case PokerSeatState.Reserved:
                    return Translator.Translate(TranslationId.GameSeatStates_Reserved);
                case PokerSeatState.SitOut:
                    return Translator.Translate(TranslationId.GameSeatStates_SitOut);
                case PokerSeatState.WaitBB:
                    return Translator.Translate(TranslationId.GameSeatStates_WaitBB);
                case PokerSeatState.ReadyForNextHand:
                    return Translator.Translate(TranslationId.GameSeatStates_ReadyForNextHand);
                case PokerSeatState.Playing:
                    return Translator.Translate(TranslationId.GameSeatStates_Playing);
                case PokerSeatState.Sat:
                    return Translator.Translate(TranslationId.GameSeatStates_Sat);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Formats raw language code (en-us) into proper, capitalized language display
        /// </summary>
        /// <param name="language">raw language code, eg, en-us, zh-tw, or pt-br</param>
        /// <returns>an appropriately formatted language code: "English (United States)", "Traditional Chinese (Taiwan)", "Português (Brasil)"</returns>
        public static string FormatLanguageCode(string language)
        {
          // The CultureInfo constructor throws for names it does not recognise and for null, and
          // the catch then returns the input unchanged. A valid code gives the culture's name in
          // its own language, with its first letter capitalised.
          try
          {
            var lang = new CultureInfo(language);
            return UppercaseFirst(lang.NativeName);
          }
          catch
          {
            return language;
          }
        }

        private static string UppercaseFirst(string s)
        {
          if (String.IsNullOrEmpty(s))
          {
            return String.Empty;
          }
          // Char.ToUpper uses the current culture, and the rest of the name is kept as it is.
          return Char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Builds one entry per code, in the input order. A code is marked current only when it
        /// equals the localization manager's language exactly, with a case-sensitive comparison.
        /// </summary>
        public static List<LanguageName> FormatLanguages(string[] languages)
        {
            var result = new List<LanguageName>();

            foreach (var language in languages)
            {
                var isCurrentLanguage = ServiceLocator.Get<LocalizationManager>().Language == language;
                // Each name goes through FormatLanguageCode, so an unrecognised code appears as
                // the raw code.
                var newLanguage = new LanguageName() { LanguageCode = language, NativeName = FormatLanguageCode(language), IsCurrent = isCurrentLanguage };
                result.Add(newLanguage);
            }

            return result;
        }

        public static string FormatTournamentBuyin(TournamentHeader details, CurrencyFormat currencyFormat)
        {
            var result = string.Empty;

            try
            {
                // The entry type is copied so that a ticket the user holds can override it without
                // changing the header.
                var entryType = details.Entry.EntryType;

                var lobby = ServiceLocator.Get<GameLobby>();
                // Both asserts run before User is used. If either is null, the access at 935
                // throws and the catch below returns an empty result.
                DebugUtil.AssertNotNull(lobby);
                DebugUtil.AssertNotNull(lobby.User);

                // A user who holds a ticket for this tournament sees the ticket label whatever the
                // real entry type is.
                if (lobby.User.HasTicket(details.TSID))
                {
                    entryType = EntryType.TICKET;
                }

                switch (entryType)
                {
                    case EntryType.CAKESLICES:
                        // A single chip with no fee gets the singular label. Counts are printed
                        // without decimal places, and a fee is shown as "<buy-in> + <fee>
                        // <chips>".
                        if (details.Entry.EntryGoldChips == 1 && details.Entry.EntryFeeGoldChips <= 0)
                        {
                            result = "1 " + Translator.Translate(TranslationId.EntryType_GoldChip);
                        }
                        else if (details.Entry.EntryFeeGoldChips <= 0)
                        {
                            result = details.Entry.EntryGoldChips.ToString("0") + " " +
                                     Translator.Translate(TranslationId.EntryType_MultipleGoldChip);
                        }
                        else
                        {
                            result = string.Format(
                                "{0} + {1} {2}",
                                details.Entry.EntryGoldChips.ToString("0"),
                                details.Entry.EntryFeeGoldChips.ToString("0"),
                                Translator.Translate(TranslationId.EntryType_MultipleGoldChip));
                        }
                        break;

                    case EntryType.TICKETCASH:
                    case EntryType.CASH:
                        // Under UserSettings with conversion required, the buy-in and fee are
                        // shown natively, followed by the total with its currency code, for
                        // example "<buy-in and fee> (EUR <11>)".
                        if (currencyFormat == CurrencyFormat.UserSettings)
                        {
                            var currencyService = ServiceLocator.Get<CurrencyConversionService>();
                            var nativeCurrency = details.Entry.Currency;
                            if (currencyService.ConversionRequired(nativeCurrency))
                            {
                                result = Translator.Translate(
                                    TranslationId.EntryType_Cash,
                                    FormatCurrency(nativeCurrency, details.Entry.EntryBuyIn, CurrencyFormat.ForceNative),
                                    FormatCurrency(nativeCurrency, details.Entry.EntryFee, CurrencyFormat.ForceNative));
                                result += string.Format(" ({0})", FormatCurrency(nativeCurrency, details.Entry.EntryBuyIn + details.Entry.EntryFee, CurrencyFormat.ForceNativeWithCode));
                                break;  // break if conversion is required; otherwise continue to generate result the default way
                            }
                        }

                        // Used for other formats, or when no conversion is needed. Buy-in and fee
                        // are formatted with the requested format and placed into the translated
                        // cash text.
                        result = Translator.Translate(
                            TranslationId.EntryType_Cash,
                            FormatCurrency(details.Entry.Currency, details.Entry.EntryBuyIn, currencyFormat),
                            FormatCurrency(details.Entry.Currency, details.Entry.EntryFee, currencyFormat));
                        break;

                    case EntryType.FREEROLL:
                        result = Translator.Translate(TranslationId.EntryType_Freeroll);
                        break;

                    case EntryType.GOLDCARDS:
                        // Gold card entries are parsed from the header's raw value. A parse
                        // failure is handled by the catch below.
                        result = GoldCard.Parse(details.Entry.EntryGoldCards).ToString();
                        break;

                    case EntryType.TICKET:
                        result = Translator.Translate(TranslationId.EntryType_Ticket);
                        break;

                    case EntryType.Unknown:
                        // Unknown entry types are logged and leave the result empty.
                        Log.DefaultChannel.Warning("Encountered unknown entry type for tourney: " + details.TournamentID);
                        break;
                }
            }
            catch (Exception)
            {

            }

            // When any step above throws, the exception is discarded and the result as it stood is
            // returned, usually an empty string.
            return result;
        }

        /// <summary>
        /// Holds the data for one entry returned by FormatLanguages: the raw code, its display
        /// name, and whether it is the active language.
        /// </summary>
        public class LanguageName
        {
            public string LanguageCode { get; set; }
            public string NativeName { get; set; }
            public bool IsCurrent { get; set; }
        }
    }

}
