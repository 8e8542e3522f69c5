namespace Tests
{
    using System.Collections.Generic;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Model.ORM;
    using Xunit;

    /// <summary>
    /// The amounts the buy-in dialog offers at a no-limit ring table (min 20, max 100).
    /// </summary>
    [Collection("Application")]
    public class BuyInHelperTests
    {
        private static Money Usd(decimal amount)
        {
            return new Money(CurrencyCode.USD, amount);
        }

        [Fact]
        public void BuyInAmountsFollowTheTableLimitsTheChipsInPlayAndTheBalance()
        {
            TestApplication app = TestApplication.Start();
            try
            {
                var header = new RingGameHeader();
                header.UpdateValues(new DictionaryBasedORMValueTable(new Dictionary<string, object> { { "LimitType", "NoLimit" }, { "Currency", "USD" } }), null);

                // A fresh buy-in offers 1.5 times the minimum, capped by the balance.
                BuyInDetails fresh = BuyInHelper.GetBuyInDetails(header, Usd(1000), Usd(0), false, Usd(20), Usd(100));
                Assert.True(fresh.AllowBuyIn);
                Assert.Equal(30m, fresh.BuyInAmount);
                Assert.Equal(100m, fresh.MaximumBuyInAmount);
                Assert.Equal(25m, BuyInHelper.GetBuyInDetails(header, Usd(25), Usd(0), false, Usd(20), Usd(100)).BuyInAmount);

                // Below the minimum, the least add-on reaches it and the room is what the maximum leaves.
                BuyInDetails topUp = BuyInHelper.GetBuyInDetails(header, Usd(1000), Usd(12), false, Usd(20), Usd(100));
                Assert.Equal(8m, topUp.MinimumBuyInAmount);
                Assert.Equal(88m, topUp.MaximumBuyInAmount);
                Assert.Equal(40m, topUp.BuyInAmount);

                // At the maximum there is nothing to buy.
                BuyInDetails full = BuyInHelper.GetBuyInDetails(header, Usd(1000), Usd(100), false, Usd(20), Usd(100));
                Assert.False(full.AllowBuyIn);
                Assert.NotNull(full.ErrorMessage);
            }
            finally
            {
                app.Shutdown();
            }
        }

        [Fact]
        public void HeaderNumbersSentAsAnotherNumericTypeAreConverted()
        {
            TestApplication app = TestApplication.Start();
            try
            {
                var header = new RingGameHeader();
                header.UpdateValues(new DictionaryBasedORMValueTable(new Dictionary<string, object> { { "MaxSeats", 9L } }), null);
                Assert.Equal(9, header.MaxSeats);
            }
            finally
            {
                app.Shutdown();
            }
        }
    }
}
