namespace TORRILOR.Net
{
    /// <summary>
    /// Range-checked narrowing shared by the integer message parameters: a value that does not
    /// fit the target type gives the default instead of wrapping round.
    /// </summary>
    internal static class MsgParameterConvert
    {
        public static int ToInt(long value, int vdefault)
        {
            return (value >= int.MinValue && value <= int.MaxValue) ? (int)value : vdefault;
        }

        public static int ToInt(ulong value, int vdefault)
        {
            return value <= int.MaxValue ? (int)value : vdefault;
        }

        public static uint ToUInt(long value, uint vdefault)
        {
            return (value >= 0 && value <= uint.MaxValue) ? (uint)value : vdefault;
        }

        public static uint ToUInt(ulong value, uint vdefault)
        {
            return value <= uint.MaxValue ? (uint)value : vdefault;
        }
    }
}
