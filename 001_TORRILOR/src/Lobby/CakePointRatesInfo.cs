namespace TORRILOR.Lobby
{
    using System;
    using TORRILOR.Game.Common;
    using TORRILOR.Service;
    using TORRILOR.Util;

    /// <summary>
    /// Stores conversion rates for CAKE points.
    /// </summary>
    public class CakePointRatesInfo
    {
        /// <summary>
        ///   Just some dummy data.
        /// </summary>
        public static readonly CakePointRatesInfo Empty = new CakePointRatesInfo(
            CurrencyCode.Unknown,
            1, 1, 1);

        /// <summary>
        ///   Initializes a new instance of the <see cref="CakePointRatesInfo" /> class.
        /// </summary>
        /// <param name="currency"> Code for the currency on which these values are based. </param>
        /// <param name="tournamentRate"> Rate for converting regular tournament rake. </param>
        /// <param name="ringRate"> Rate for converting cash table rake. </param>
        /// <param name="pointsExchangeRate"> Exchange rate that the point conversion rate has been calculated at. </param>
        public CakePointRatesInfo(CurrencyCode currency, decimal tournamentRate,
                                  decimal ringRate, decimal pointsExchangeRate)
        {
            Currency = currency;
            TournamentRate = tournamentRate;
            RingRate = ringRate;
            PointsExchangeRate = pointsExchangeRate;
        }

        /// <summary>
        ///   Code for the currency these values are based on.
        /// </summary>
        public CurrencyCode Currency { get; }

        /// <summary>
        ///   Conversion rate for regular tournament rake.
        /// </summary>
        public decimal TournamentRate { get; }


        /// <summary>
        ///   Conversion rate for regular cash game rake.
        /// </summary>
        public decimal RingRate { get; }


        /// <summary>
        ///   Conversion rate for points exchange.
        /// </summary>
        public decimal PointsExchangeRate { get; }


        /// <summary>
        ///   Calculate the number of CAKE-points it took to make the given amount of tournament rake.
        /// </summary>
        /// <param name="rake"> Amount of rake that the points are to represent. </param>
        /// <returns> Number of CAKEpoints it took. </returns>
        public decimal CalculatePointsForTournament(decimal rake)
        {
            //Take the rake in cash, convert it to real money, convert it to points.
            decimal points = rake*TournamentRate*PointsExchangeRate;
            // Rakeback players earn half the points. Example: with rake 10, TournamentRate 2 and
            // PointsExchangeRate 1.5 the result is 30, or 15 for a rakeback player.
            if (BaseTORRILORService<GameLobby>.FromService.User.IsRakeBackPlayer)
            {
                points = points/2;
            }

            // Rounds to two decimal places using the banker's rounding that Math.Round uses by
            // default.
            return Math.Round(points, 2);
        }

        #region Cache

        private static string GetCacheKey(CurrencyCode currencyCode){
            // One cache entry per currency; the key embeds the enum name, for example
            // "CakePointRatesInfo_" followed by the currency code.
            return string.Format("CakePointRatesInfo_{0}", currencyCode);
        }

        public static bool TryGetFromCache(CurrencyCode currency, out CakePointRatesInfo info){
            return MemoryCache.TryGet<CakePointRatesInfo>(CakePointRatesInfo.GetCacheKey(currency), out info);
        }

        public static void Cache(CakePointRatesInfo info){
            // Cached rates go stale after ten minutes, so callers fall back to fetching fresh
            // rates.
            TimeSpan duration = TimeSpan.FromMinutes(10);
            MemoryCache.Add<CakePointRatesInfo>(CakePointRatesInfo.GetCacheKey(info.Currency), info, duration);
        }
        #endregion
    }
}
