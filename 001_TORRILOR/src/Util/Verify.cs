/*
 * Check helpers: the Is* and CheckEquals methods return a bool, while the _OrFail methods throw
 * VerifyFailedException with the caller's message. The equality checks call Equals on the first
 * argument, so it must be non-null, and CheckEquals_OrFail returns true whenever it does not
 * throw.
 */
using System;

namespace TORRILOR.Util
{
    public static class Verify
    {
        public static bool IsNotNull(object val)
        {
            return val != null;
        }

        public static bool IsNull(object val)
        {
            return val == null;
        }

        public static void IsNotNull_OrFail(object val, string exceptionMessage)
        {
            if (val == null)
            {
                throw new VerifyFailedException(exceptionMessage);
            }
        }

        public static bool CheckEquals<T>(IEquatable<T> val, IEquatable<T> other)
        {
            return val.Equals(other);
        }

        public static bool CheckEquals_OrFail<T>(IEquatable<T> val, IEquatable<T> other, string exceptionMessage)
        {
            if (!val.Equals(other))
            {
                throw new VerifyFailedException(exceptionMessage);
            }

            return true;
        }
    }
}
