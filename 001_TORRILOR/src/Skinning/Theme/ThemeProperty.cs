using System;
using System.Diagnostics;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// A named value of a theme.
    /// </summary>
    [DebuggerDisplay("ThemeProperty {Name} = {Value}")]
    public class ThemeProperty : ICloneable
    {
        /// <summary>
        /// Name of the property; filled from its key when the theme is loaded.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The property's value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The theme holding this property.
        /// </summary>
        public ThemeDefinition Owner { get; set; }

        /// <summary>
        /// Sets the value; the owning theme raises the change.
        /// </summary>
        public void SetValue(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Copies the property; the value itself is copied where it can be cloned.
        /// </summary>
        public object Clone()
        {
            ThemeProperty clone = (ThemeProperty)MemberwiseClone();
            ICloneable value = Value as ICloneable;
            if (value != null && !(Value is string))
            {
                clone.Value = value.Clone();
            }
            return clone;
        }
    }
}
