using System;

namespace TORRILOR.Util
{
    /// <summary>
    /// Small numeric helpers.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Bounds <paramref name="value"/> to the range from <paramref name="min"/> to
        /// <paramref name="max"/>: below min gives min, above max gives max. The minimum is
        /// applied first, so when min is above max the result is max.
        /// </summary>
        public static T Clamp<T>(T min, T value, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                value = min;
            if (value.CompareTo(max) > 0)
                value = max;
            return value;
        }
    }
}
