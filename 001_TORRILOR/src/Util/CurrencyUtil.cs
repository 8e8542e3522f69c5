/*
 * Splits currency codes into play money, which is XXX alone, and real money, every other code.
 */
using TORRILOR.Game.Common;

namespace TORRILOR.Util
{
    public static class CurrencyUtil
    {
        public static bool IsRealMoney(this CurrencyCode code)
        {
            return code != CurrencyCode.XXX;
        }

        public static bool IsPlayMoney(CurrencyCode code)
        {
            return code == CurrencyCode.XXX;
        }
    }
}
