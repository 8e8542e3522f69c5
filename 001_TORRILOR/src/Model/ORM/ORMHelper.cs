using System;
using TORRILOR.Net;
using TORRILOR.Util;

namespace TORRILOR.Model.ORM
{
    public static class ORMHelper
    {
        /// <summary>
        /// Parse ID to return the next segment within the ORM tree structure.
        /// </summary>
        /// <param name="id">the ID to parse</param>
        /// <param name="parent">the Parent object</param>
        public static string ParseNextIDSegement(string id, IORMEnabled parent)
        {
            DebugUtil.AssertNotNullOrEmpty(id);

            string r;
            if (parent != null)
            {
                id = StringUtil.RightOf(id, parent.ObjectID).TrimStart('/');
                r = id.IndexOf('/') > 0
                    ? StringUtil.LeftOf(id, "/")
                    : id;
            }
            else
            {
                r = StringUtil.RightOf(id, "/", true);
            }

            DebugUtil.AssertNotNullOrEmpty(r);
            return r;
        }

        /// <summary>
        /// Assigns a value from the ORM value table onto the specified target.
        /// </summary>
        /// <typeparam name="T">The type of the field</typeparam>
        /// <param name="obj">the 'owner' object requesting the assignment</param>
        /// <param name="name">the name of the field</param>
        /// <param name="values">the value table</param>
        /// <param name="target">the target field to assign it to</param> 
        public static bool AssignValue<T>(BindableObject obj, string name, ORMValueTable values, ref T target)
        {
            // Defaults: target property name equals the field name, no change check, notify on
            // assignment.
            return AssignValue<T>(obj, name, values, ref target, name, false, true);
        }

        /// <summary>
        /// Assigns a value from the ORM value table onto the specified target, notifying under the given property name.
        /// </summary>
        public static bool AssignValue<T>(BindableObject obj, string name, ORMValueTable values, ref T target, string targetPropertyName)
        {
            return AssignValue<T>(obj, name, values, ref target, targetPropertyName, false, true);
        }

        /// <summary>
        /// Assigns a value from the ORM value table onto the specified target.
        /// </summary>
        /// <typeparam name="T">the type of the target object</typeparam>
        /// <param name="obj">the 'owner' object requesting the assignment</param>
        /// <param name="name">the name of the field</param> 
        /// <param name="values">the value table</param>
        /// <param name="target">the target field to assign it to</param>
        /// <param name="targetPropertyName">name of the property to be invalidated if anything was successfuly assigned [if notifyChanges is true] </param>
        /// <param name="checkForChanges">if this is set to true, ORMHelper.AssignValue compares the old and the new values and invalidates the property [by calling the provided callback] only if the values are different.</param>
        /// <param name="notifyChanges">if this is set to true, you should provide a valid propertyName in order to notify the changes</param>
        /// <returns>true if it was successfuly assigned</returns> 
        public static bool AssignValue<T>(BindableObject obj, string name, ORMValueTable values, ref T target, string targetPropertyName, bool checkForChanges, bool notifyChanges)
        {
            // Bool and DateTime take dedicated converters; other types go through
            // Convert.ChangeType.
            if (typeof(T).Equals(typeof(bool)))
                return AssignValue(obj, name, values, ref target, targetPropertyName, checkForChanges, notifyChanges, (ValueConverter<T>)(object)BoolConverter.Instance);

            if (typeof(T).Equals(typeof(DateTime)))
                return AssignValue(obj, name, values, ref target, targetPropertyName, checkForChanges, notifyChanges, (ValueConverter<T>)(object)DateTimeConverter.Instance);
            
            return AssignValue(obj, name, values, ref target, targetPropertyName, checkForChanges, notifyChanges, null);
        }
        /// <summary>
        /// Assigns a value from the ORM value table onto the specified target.
        /// </summary>
        /// <typeparam name="T">the type of the target object</typeparam>
        /// <param name="obj">the 'owner' object requesting the assignment</param>
        /// <param name="name">the name of the field</param> 
        /// <param name="values">the value table</param>
        /// <param name="target">the target field to assign it to</param>
        /// <param name="targetPropertyName">name of the property to be invalidated if anything was successfuly assigned [if notifyChanges is true] </param>
        /// <param name="checkForChanges">if this is set to true, ORMHelper.AssignValue compares the old and the new values and invalidates the property [by calling the provided callback] only if the values are different.</param>
        /// <param name="notifyChanges">if this is set to true, you should provide a valid propertyName in order to notify the changes</param>
        /// <returns>true if it was successfuly assigned</returns> 
        public static bool AssignValue<T>(BindableObject obj, string name, ORMValueTable values, ref T target, string targetPropertyName, bool checkForChanges, bool notifyChanges, ValueConverter<T> converter)
        {
            // Returns true only when the target was assigned; a missing key leaves the target
            // untouched.
            DebugUtil.AssertNotNull(obj);
            DebugUtil.AssertNotNull(values);
            DebugUtil.AssertNotNull(targetPropertyName);
            DebugUtil.AssertNotNullOrEmpty(name);

            bool returnValue = false;
            object tmp = null;
            try
            {
                if (values.TryGetValue(name, out tmp))
                {
                    T val = default(T);
                    // A null value found in the table assigns default(T).
                    if (tmp != null)
                    {
                        if (tmp.GetType() != typeof(T))
                        {
                            // check if a conversion was explicitly desired
                            if (converter != null)
                            {
                                val = converter.Convert(tmp);
                            }
                            else
                            {
                                // parse with conversion
                                if (tmp is String && String.IsNullOrEmpty((String)tmp))
                                {
                                    val = default(T);
                                }
                                else
                                {
                                    try
                                    {
                                        // Invariant culture, so numbers and dates parse the same
                                        // under every user locale.
                                        val = (T)Convert.ChangeType(tmp, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Error(e, "cannnot convert " + tmp + " to "+ typeof(T) + " Reverting to default " + val + " ");
                                        // A failed conversion is logged and default(T) is assigned
                                        // anyway.
                                        ExceptionUtil.Swallow(e);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // parse if type is explicitly T
                            val = (T)tmp;
                        }
                    }

                    // assign and notify
                    if (target == null || !checkForChanges || !target.Equals(val))
                    {
                        target = val;
                        returnValue = true;

                        // Non-short-circuit & evaluates both sides; obj was already asserted
                        // non-null.
                        if (obj != null & notifyChanges)
                            obj.InvalidateProperty(targetPropertyName);
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure is logged and swallowed and the method returns the result so
                // far.
                Log.Warning(String.Format("ORM Failed to assign value for field {0} as {1} value: '{2}'", name, targetPropertyName, tmp != null ? tmp : String.Empty));
                Log.Error(e);
                ExceptionUtil.Swallow(e);
            }

            return returnValue;
        }
    }
}
