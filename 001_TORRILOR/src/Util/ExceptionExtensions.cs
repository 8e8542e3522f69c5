using System;

namespace TORRILOR.Util
{
    /// <summary>
    /// Extension methods for exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Marks an exception as deliberately ignored: <c>catch (Exception ex) { ex.Swallow(); }</c>.
        /// It does nothing else.
        /// </summary>
        public static void Swallow(this Exception ex)
        {
        }
    }
}
