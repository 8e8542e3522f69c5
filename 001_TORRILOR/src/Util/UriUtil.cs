/*
 * TryParse yields an absolute Uri or, when parsing fails for any reason, an empty relative Uri,
 * which IsValid then reports as false, just as it does for null.
 */
using System;

namespace TORRILOR.Util
{
    public static class UriUtil
    {
        public static Uri TryParse(string uri)
        {
            try
            {
                return new Uri(uri, UriKind.Absolute);
            }
            catch (Exception)
            {
                return new Uri("", UriKind.Relative);
            }
        }

        public static bool IsValid(Uri uri)
        {
            if (uri == null ||
                string.IsNullOrEmpty(uri.OriginalString))
            {
                return false;
            }

            return true;
        }
    }
}
