/*
 * Guard helpers that throw ArgumentNullException, with no parameter name, when an argument is
 * missing.
 */
using System;

namespace TORRILOR.Util
{
    public static class Enforce
    {
        public static void ArgumentNotNull(object target)
        {
            if (target == null) throw new ArgumentNullException();
        }

        public static void ArgumentNotNullOrEmpty(string target)
        {
            // An empty string counts as missing too.
            if (string.IsNullOrEmpty(target)) throw new ArgumentNullException();
        }
    }
}
