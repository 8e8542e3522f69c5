/*
 * Null-tolerant helpers for untyped arrays: element-wise equality, comma-joined text, membership
 * search and bounds-checked indexing with a fallback value.
 */
using System;
using System.Collections;
using System.Text;

namespace TORRILOR.Util
{
    public static class ArrayHelper
    {
        public static bool CompareElements(Array first, Array second)
        {
            if (first == null && second == null)
                return true;
            if (first == null || second == null)
                return false;
            // When both arguments are the same array, the result is true without comparing
            // elements.
            if (first == second)
                return true;

            if (first.Length != second.Length)
                return false;

            for (int i = 0; i < first.Length; ++i)
            {
                //Use equals
                if (!object.Equals(first.GetValue(i), second.GetValue(i)))
                    return false;
            }

            return true;
        }

        public static string ElementsToString(Array array)
        {
            StringBuilder result = new StringBuilder();
            if (array != null)
            {
                foreach (object obj in array)
                {
                    if (obj == null)
                        result.Append("(Null)");
                    else
                        result.Append(obj.ToString());
                    // Every element is followed by a comma, trailing one included: {1, null} gives
                    // "1,(Null),". A null array gives "".
                    result.Append(",");
                }
            }
            return result.ToString();
        }

        public static bool Contains(Array array, object searchFor, IComparer comparer)
        {
            if (array == null)
                return false;
            foreach (object val in array)
            {
                // Null elements are skipped, so a search for null never returns true.
                if (val != null)
                {
                    if (comparer != null)
                    {
                        // When a comparer is given, a Compare result of 0 counts as a match.
                        if (comparer.Compare(val, searchFor) == 0)
                            return true;
                    }
                    else
                    {
                        if (val.Equals(searchFor))
                            return true;
                    }
                }
            }

            return false;
        }

        public static T SafeIndex<T>(Array array, int index, T defaultValue)
        {
            T result;
            if ((array == null) || (index < 0) || (index >= array.Length))
                return defaultValue;
            // The cast throws InvalidCastException if the element isn't a T.
            result = (T)array.GetValue(index);
            // Null and empty-string elements also fall back: for {"a", ""}, index 1 returns
            // defaultValue.
            if ((result == null) || ((result is string) && (string.IsNullOrEmpty(result.ToString()))))
                return defaultValue;
            return result;
        }
    }
}
