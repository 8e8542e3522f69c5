/*
 * Assertion helpers that log a warning with the failing message and the caller's stack trace
 * instead of throwing, plus a reflection-based dumper that renders an object's public properties
 * as text. Every Assert* overload funnels into Assert, so a failed check never stops execution; a
 * caller that must bail out has to test the condition itself. DumpObjectProperties wraps a
 * recursive private overload that walks arrays and nested objects. It caps each array at 10
 * elements and the nesting at a depth of 2, and any exception it raises is written into the output
 * instead of being thrown.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// Convenience class for adding assertions with more diag information
    /// </summary>
    public static class DebugUtil
    {
        /// <summary>
        /// Indentation is one of these characters per 4 units of indentCount, so indentCount 8
        /// gives two spaces.
        /// </summary>
        private const char indentChar = ' ';

        /// <summary>
        /// Display info in debug window
        /// </summary>
        /// <param name="txt"></param>
        public static void WriteLine(String txt)
        {
        }

        /// <summary>
        /// Assertion abstraction so we can route to the log
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="message"></param>
        public static void Assert(Boolean condition, String message)
        {
            // A passing check returns before the StackTrace is built; new StackTrace(1) skips this
            // frame, so the trace starts at Assert's caller.
            if (condition)
                return;

            // Log it out
            Log.Warning("ASSERT FAILED! - " + StringUtil.SafeToString(message) + "\r\n" + new StackTrace(1));
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless TESTING is defined where it is
        /// called, so its arguments are not even evaluated in other builds.
        /// </summary>
        [Conditional("TESTING")]
        public static void TestingAssert(Boolean condition, String message)
        {
            Assert(condition, message);
        }

        /// <summary>
        /// Assert that the passed in object is of a certain type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public static void AssertType<T>(Object obj) where T : class
        {
            // The message is built before Assert runs, so obj.GetType() is evaluated on every call
            // and obj must be non-null.
            Assert(obj is T, "Expecting instance of type " + typeof(T) + " found " + obj.GetType());
        }

        public static void AssertNotNull(Object obj)
        {
            Assert(obj != null, "unexpected null object reference");
        }

        public static void AssertNotNull(Object obj, String message)
        {
            Assert(obj != null, message);
        }

        public static void AssertNotNullOrEmpty(String str)
        {
            Assert(!String.IsNullOrEmpty(str), "unexpected null or empty string");
        }

        public static void AssertNotEquals(Object a, Object b)
        {
            // Equals is called on a, so a must be non-null; b may be null.
            Assert(!a.Equals(b), "expect not equal objects");
        }

        /// <summary>
        /// Checks the string is not null or empty
        /// </summary>
        /// <param name="str"></param>
        /// <param name="failMessage"></param>
        public static void AssertNotNullOrEmpty(String str, String failMessage)
        {
            Assert(!String.IsNullOrEmpty(str), failMessage);
        }

        /// <summary>
        /// Assert that the list has more items than the index provided
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="message"></param>
        public static void AssertIndex(IList list, int index, String message = "List index invalid")
        {
            // Passes only when Count > index, so for Count 3 the indices 0 to 2 pass and 3 fails;
            // a null list logs a failure instead of throwing.
            Assert(list != null && list.Count > index, message);
        }

        /// <summary>
        /// Assert that the value is in range
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="low"></param>
        /// <param name="high"></param>
        /// <param name="val"></param>
        public static void AssertRange<T>(T low, T high, T val) where T : IComparable<T>
        {
            // Both bounds are inclusive: with low 1 and high 5, a val of 5 passes and 6 fails. In
            // the format string, {0} is val, {1} is low and {2} is high.
            Assert(val.CompareTo(low) >= 0 && val.CompareTo(high) <= 0, String.Format("range invalid !({0} > {1} || {0} < {2})", val, low, high));
        }

        /// <summary>
        /// Dump the properties and values in a string
        /// </summary>
        /// <param name="obj">The object to dump</param>
        /// <returns>Formatted string dump of the properties of the specified object</returns>
        public static string DumpObjectProperties(object obj)
        {
            StringBuilder sb = new StringBuilder();

            // Any exception escaping the recursion is appended as a line, so the text gathered
            // before it is still returned.
            try
            {
                // Starts at indent 0 with at most 10 array elements and a depth of 2.
                DumpObjectProperties(obj, sb, 10, 2, 0);
            }
            catch (Exception ex)
            {
                sb.AppendLine("DumpObjectProperties exception: " + ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Recursive worker: it writes into sb, and each nested call passes maxDepth - 1, so the
        /// recursion ends when the depth reaches 0.
        /// </summary>
        private static void DumpObjectProperties(object obj, StringBuilder sb, int maxArrDumpCount, int maxDepth, int indentCount)
        {
            // Negative indents are clamped so the new string() call below gets a non-negative
            // count.
            if (indentCount < 0)
            {
                indentCount = 0;
            }

            string indent = new string(indentChar, indentCount / 4);

            // A null value prints NULL at the current indent and stops.
            if (obj == null)
            {
                sb.AppendLine(indent + "NULL"); return;
            }

            Type objType = obj.GetType();
            // Arrays print a header, then recurse into each element. For an int[25] with a cap of
            // 10, the header is "System.Int32[25] max 10" and only elements 0 to 9 follow, each
            // one level deeper and 4 units further indented.
            if (objType.IsArray)
            {
                Array o = (Array)obj;
                sb.AppendLine(indent + objType.GetElementType() + "[" + o.Length + "] max " + maxArrDumpCount);
                for (int i = 0; i < Math.Min(o.Length, maxArrDumpCount); i++)
                {
                    sb.AppendLine(indent + "[" + i + "]");
                    DumpObjectProperties(o.GetValue(i), sb, maxArrDumpCount, maxDepth - 1, indentCount + 4);
                }
                return;
            }
            else
            {
                sb.AppendLine(indent + objType.Name);
            }

            // The depth test comes after the type name is written, so at depth 0 a value shows
            // only its type name.
            if (maxDepth <= 0)
            {
                return;
            }

            // Types whose full name starts with "System" print through ToString instead of being
            // reflected property by property.
            if (objType.FullName.StartsWith("System"))
            {
                sb.AppendLine(indent + obj.ToString());
                return;
            }

            // Only public properties are listed, in the order GetProperties returns them,
            // separated by ", " inside braces.
            System.Reflection.PropertyInfo[] info = objType.GetProperties();
            sb.Append(indent + "{ ");
            // The raised indentCount applies only to nested calls; property lines at this level
            // keep the indent computed above.
            indentCount += 4;

            bool isFirst = true;
            foreach (System.Reflection.PropertyInfo p in info)
            {
                if (!isFirst)
                {
                    sb.Append(", ");
                }
                else
                {
                    isFirst = false;
                }

                object value = null;
                // Primitives, string, decimal and DateTime are read and printed directly. A null
                // value shows as NULL and a throwing getter shows as its message in brackets.
                if (p.PropertyType.IsPrimitive || p.PropertyType.Equals(typeof(string)) || p.PropertyType.Equals(typeof(decimal)) || p.PropertyType.Equals(typeof(DateTime)))
                {
                    try
                    {
                        value = p.GetValue(obj, null);
                        if (value == null)
                        {
                            value = "NULL";
                        }
                    }
                    catch (Exception ex)
                    {
                        value = "[" + ex.Message + "]";
                    }
                    sb.Append(indent + p.Name + "=" + value.ToString());
                }
                else if (p.PropertyType.IsEnum)
                {
                    try
                    {
                        value = p.GetValue(obj, null);
                        if (value == null)
                        {
                            value = "NULL";
                        }
                    }
                    catch (Exception ex)
                    {
                        value = "[" + ex.Message + "]";
                    }
                    sb.Append(indent + p.Name + "=" + value);
                }
                else if (p.PropertyType.IsArray)
                {
                    try
                    {
                        value = p.GetValue(obj, null);

                        if (value == null)
                        {
                            value = "NULL";
                        }
                    }
                    catch (Exception ex)
                    {
                        value = "[" + ex.Message + "]";
                    }

                    // A null value or a getter failure leaves value as a string, so the cast
                    // yields null and that text is printed in place of the elements.
                    Array o = value as Array;
                    if (o == null)
                    {
                        sb.Append(indent + p.Name + "=" + value);
                        continue;
                    }

                    sb.AppendLine(indent + p.PropertyType.GetElementType() + "[" + o.Length + "] max " + maxArrDumpCount);
                    // Each element recurses one level shallower, like the top-level array case
                    // above, but is prefixed with "[i]=" on the same line.
                    for (int i = 0; i < Math.Min(o.Length, maxArrDumpCount); i++)
                    {
                        sb.Append(indent + "[" + i + "]=");
                        DumpObjectProperties(o.GetValue(i), sb, maxArrDumpCount, maxDepth - 1, indentCount + 4);
                    }

                }
                else if (p.PropertyType.IsClass)
                {
                    // Other reference types print through ToString without recursion, so nested
                    // class objects are not expanded.
                    try
                    {
                        value = p.GetValue(obj, null);

                        if (value == null)
                        {
                            value = "NULL";
                        }
                    }
                    catch (Exception ex)
                    {
                        value = "[" + ex.Message + "]";
                    }
                    sb.Append(indent + p.Name + "=" + value);
                }
                else
                {
                    // The remaining case covers value types that are not primitives, enums,
                    // decimal or DateTime. System structs print through ToString, and the others
                    // recurse one level shallower at the already increased indent.
                    try
                    {
                        value = p.GetValue(obj, null);
                        if (value == null)
                        {
                            value = "NULL";
                        }

                        if (p.PropertyType.FullName.StartsWith("System"))
                        {
                            sb.Append(indent + p.Name + "=" + value.ToString());
                        }
                        else
                        {
                            DumpObjectProperties(value, sb, maxArrDumpCount, maxDepth - 1, indentCount);
                        }
                    }
                    catch (Exception ex)
                    {
                        value = "[" + ex.Message + "]";
                        sb.Append(indent + p.Name + "=" + value.ToString());
                    }
                }
            }

            // Closes the brace opened before the property loop and ends the line.
            sb.AppendLine(" }");
        }
    }
}
