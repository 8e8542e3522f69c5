using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// Null-safe string helpers. The matching and cutting methods can also be called as extension
    /// methods on a string. Text comparisons are ordinal; "Text" alone means case is ignored.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// True when both strings are equal ignoring case. Two nulls match; null never matches a
        /// string.
        /// </summary>
        public static bool MatchText(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when both strings are equal with case. Two nulls match; null never matches a
        /// string.
        /// </summary>
        public static bool MatchTextAndCase(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.Ordinal);
        }

        /// <summary>
        /// Compares two strings for sorting, ignoring case, by the current culture's rules. Null
        /// sorts before any string.
        /// </summary>
        public static int Compare(string first, string second)
        {
            return string.Compare(first, second, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// True when <paramref name="text"/> contains <paramref name="part"/>, ignoring case.
        /// False when either is null.
        /// </summary>
        public static bool ContainsText(this string text, string part)
        {
            if (text == null || part == null)
                return false;
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The text before the first occurrence of <paramref name="separator"/> (case ignored).
        /// Empty when the separator is not found or the text is null.
        /// </summary>
        public static string LeftOf(this string text, string separator)
        {
            return LeftOf(text, separator, false);
        }

        /// <summary>
        /// The text before the first occurrence of <paramref name="separator"/>, or before the last
        /// one when <paramref name="fromEnd"/> is true; case is ignored. Empty when the separator
        /// is not found, so "a/b/c" cut repeatedly from the end gives "a/b", "a", then "".
        /// </summary>
        public static string LeftOf(this string text, string separator, bool fromEnd)
        {
            int index = Find(text, separator, fromEnd);
            return index < 0 ? string.Empty : text.Substring(0, index);
        }

        /// <summary>
        /// The text after the first occurrence of <paramref name="separator"/> (case ignored).
        /// Empty when the separator is not found or the text is null.
        /// </summary>
        public static string RightOf(this string text, string separator)
        {
            return RightOf(text, separator, false);
        }

        /// <summary>
        /// The text after the first occurrence of <paramref name="separator"/>, or after the last
        /// one when <paramref name="fromEnd"/> is true (the last "/" segment of a path); case is
        /// ignored. Empty when the separator is not found.
        /// </summary>
        public static string RightOf(this string text, string separator, bool fromEnd)
        {
            int index = Find(text, separator, fromEnd);
            return index < 0 ? string.Empty : text.Substring(index + separator.Length);
        }

        /// <summary>
        /// Splits <paramref name="text"/> at the first <paramref name="separator"/> (case
        /// ignored). Without one, <paramref name="left"/> is the whole text and
        /// <paramref name="right"/> is empty.
        /// </summary>
        public static void LeftAndRightOf(string text, string separator, out string left, out string right)
        {
            int index = Find(text, separator, false);
            if (index < 0)
            {
                left = text ?? string.Empty;
                right = string.Empty;
            }
            else
            {
                left = text.Substring(0, index);
                right = text.Substring(index + separator.Length);
            }
        }

        /// <summary>
        /// The object's text, or an empty string for null.
        /// </summary>
        public static string SafeToString(this object value)
        {
            if (value == null)
                return string.Empty;
            return value.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Turns a null string into an empty one.
        /// </summary>
        public static void ForceNotNull(ref string text)
        {
            if (text == null)
                text = string.Empty;
        }

        /// <summary>
        /// Appends <paramref name="ending"/> unless the text already ends with it (case ignored).
        /// A null text gives the ending alone.
        /// </summary>
        public static string ForceEndWith(string text, string ending)
        {
            if (text == null)
                return ending;
            if (string.IsNullOrEmpty(ending) || text.EndsWith(ending, StringComparison.OrdinalIgnoreCase))
                return text;
            return text + ending;
        }

        /// <summary>
        /// Joins two parts with exactly one <paramref name="separator"/> between them, removing
        /// separators already at the end of the first part or the start of the second. An empty
        /// part gives the other part unchanged.
        /// </summary>
        public static string Combine(string first, string separator, string second)
        {
            if (string.IsNullOrEmpty(first))
                return second ?? string.Empty;
            if (string.IsNullOrEmpty(second))
                return first;
            if (string.IsNullOrEmpty(separator))
                return first + second;

            while (first.EndsWith(separator, StringComparison.Ordinal))
                first = first.Substring(0, first.Length - separator.Length);
            while (second.StartsWith(separator, StringComparison.Ordinal))
                second = second.Substring(separator.Length);
            return first + separator + second;
        }

        /// <summary>
        /// Writes the items as "[a, b, c]"; null items show as "null", a null list as "null".
        /// </summary>
        public static string PrintArray(this IEnumerable items)
        {
            if (items == null)
                return "null";

            StringBuilder sb = new StringBuilder("[");
            bool first = true;
            foreach (object item in items)
            {
                if (!first)
                    sb.Append(", ");
                sb.Append(item == null ? "null" : item.ToString());
                first = false;
            }
            return sb.Append(']').ToString();
        }

        /// <summary>
        /// Replaces the five XML special characters with their entities.
        /// </summary>
        public static string EscapeXml(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            StringBuilder sb = new StringBuilder(text.Length + 16);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reverses <see cref="EscapeXml"/>: the five named entities go back to their characters.
        /// "&amp;amp;" is replaced last, so "&amp;amp;lt;" gives "&amp;lt;".
        /// </summary>
        public static string UnescapeXml(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            return text.Replace("&lt;", "<")
                       .Replace("&gt;", ">")
                       .Replace("&quot;", "\"")
                       .Replace("&apos;", "'")
                       .Replace("&amp;", "&");
        }

        /// <summary>
        /// Splits each item at its first <paramref name="separator"/> into a key and a value, in
        /// order. An item without the separator gives the whole item as key and an empty value;
        /// nothing is trimmed and empty items are kept (as an empty key).
        /// </summary>
        public static List<KeyValuePair<string, string>> BuildKeyValuePairList(IEnumerable<string> items, char separator)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (items == null)
                return result;

            foreach (string item in items)
            {
                if (item == null)
                    continue;
                int index = item.IndexOf(separator);
                if (index < 0)
                    result.Add(new KeyValuePair<string, string>(item, string.Empty));
                else
                    result.Add(new KeyValuePair<string, string>(item.Substring(0, index), item.Substring(index + 1)));
            }
            return result;
        }

        /// <summary>
        /// Like <see cref="BuildKeyValuePairList"/>, into a dictionary whose keys ignore case.
        /// Empty keys are skipped and a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> BuildKeyValuePairDictionary(IEnumerable<string> items, char separator)
        {
            return BuildKeyValuePairDictionary(items, separator, true);
        }

        /// <summary>
        /// Like <see cref="BuildKeyValuePairList"/>, into a dictionary. Empty keys are skipped and
        /// a repeated key keeps its last value. Keys ignore case when
        /// <paramref name="ignoreKeyCase"/> is true. Values are stored as they are (not
        /// unescaped).
        /// </summary>
        public static Dictionary<string, string> BuildKeyValuePairDictionary(IEnumerable<string> items, char separator, bool ignoreKeyCase)
        {
            var result = new Dictionary<string, string>(ignoreKeyCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> kv in BuildKeyValuePairList(items, separator))
            {
                if (kv.Key.Length > 0)
                    result[kv.Key] = kv.Value;
            }
            return result;
        }

        private static int Find(string text, string separator, bool fromEnd)
        {
            if (text == null || string.IsNullOrEmpty(separator))
                return -1;
            return fromEnd
                ? text.LastIndexOf(separator, StringComparison.OrdinalIgnoreCase)
                : text.IndexOf(separator, StringComparison.OrdinalIgnoreCase);
        }
    }
}
