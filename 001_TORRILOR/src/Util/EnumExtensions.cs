using System;

namespace TORRILOR.Util
{
    /// <summary>
    /// Extension methods for flags enums.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// True when every bit of flag is set in value (a zero flag is always contained), as in
        /// <c>mode.Contains(CardLayoutMode.OverlapX)</c>.
        /// </summary>
        public static bool Contains<T>(this T value, T flag)
            where T : struct, Enum
        {
            return value.HasFlag(flag);
        }
    }
}
