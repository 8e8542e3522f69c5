using System;
using System.Collections.Generic;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// A theme's properties by name; names match ignoring case.
    /// </summary>
    public class ThemePropertyCollection : Dictionary<string, ThemeProperty>
    {
        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public ThemePropertyCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Gives each property without a name the key it is stored under.
        /// </summary>
        public void FixPropertyNames()
        {
            foreach (KeyValuePair<string, ThemeProperty> entry in this)
            {
                if (entry.Value != null && string.IsNullOrEmpty(entry.Value.Name))
                {
                    entry.Value.Name = entry.Key;
                }
            }
        }
    }
}
