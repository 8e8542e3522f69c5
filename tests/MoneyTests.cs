/*
 * Checks how Money behaves in arithmetic with decimals, how CompareTo orders it, which symbols two
 * currencies get, and whether a pending bonus prize follows a change of base currency. Only the
 * last test starts a TestApplication, so that the currency service can be reached through
 * ServiceLocator, and it shuts that application down in a finally block.
 */
namespace Tests
{
    using TORRILOR.Game.Common;
    using TORRILOR.Model;
    using TORRILOR.Service;
    using Xunit;

    /// <summary>
    /// Money as the table code uses it: added and compared like a decimal, ordered by amount.
    /// </summary>
    [Collection("Application")]
    public class MoneyTests
    {
        [Fact]
        public void StackPlusBetComparesWithTheRaiseAmount()
        {
            Money stack = new Money(CurrencyCode.USD, 30m);
            Money bet = new Money(CurrencyCode.USD, 10m);

            // As in PokerTableZone: "turn.RaiseBetAmount >= me.Money + me.CurrentBet" means all-in.
            Assert.True(40m >= stack + bet);
            // A decimal minus a Money must compare equal to the decimal 20.
            Assert.Equal(20m, 30m - bet);
        }

        [Fact]
        public void CompareToOrdersByAmountThenCurrency()
        {
            Money small = new Money(CurrencyCode.USD, 5m);
            Money large = new Money(CurrencyCode.USD, 50m);

            Assert.True(small.CompareTo(large) < 0);
            Assert.True(large.CompareTo(small) > 0);
            // 2.50m and 2.5m differ only in scale, so the amounts are compared by value.
            Assert.Equal(0, new Money(CurrencyCode.USD, 2.50m).CompareTo(new Money(CurrencyCode.USD, 2.5m)));
            // Equal amounts in different currencies must not compare as equal.
            Assert.NotEqual(0, new Money(CurrencyCode.USD, 5m).CompareTo(new Money(CurrencyCode.EUR, 5m)));
            Assert.True(default(Money).IsZero);
        }

        [Fact]
        public void WonAndBahtShowTheirOwnSigns()
        {
            Assert.Equal("\u20A9", CurrencySymbol.Symbols[CurrencyCode.KRW]);
            Assert.Equal("\u0E3F", CurrencySymbol.Symbols[CurrencyCode.THB]);
        }

        [Fact]
        public void ABonusPrizeIsConvertedWhenTheBaseCurrencyChanges()
        {
            TestApplication app = TestApplication.Start();
            try
            {
                var currencies = ServiceLocator.Get<CurrencyConversionService>();
                currencies.AddCurrency(CurrencyCode.USD, "Dollar", "$", RoundingMode.RoundUpToNearest, 2, 1m);
                // With USD at rate 1 and EUR at 0.5, the 10 USD prize should become 5 EUR.
                currencies.AddCurrency(CurrencyCode.EUR, "Euro", "\u20AC", RoundingMode.RoundUpToNearest, 2, 0.5m);
                currencies.BaseCurrency = CurrencyCode.USD;
                var bonus = new PendingBonus { Prize = new Money(CurrencyCode.USD, 10m) };

                // The bonus already exists before the switch, so its prize has to be converted in
                // place.
                currencies.BaseCurrency = CurrencyCode.EUR;

                Assert.Equal(CurrencyCode.EUR, bonus.Prize.Currency);
                Assert.Equal(5m, bonus.Prize.Amount);
            }
            finally
            {
                app.Shutdown();
            }
        }
    }
}
