using System;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// A saved theme property value: a name and the value to set on load.
    /// </summary>
    [Serializable]
    public class ThemePropertySetter
    {
        /// <summary>
        /// Creates an empty setter (for XAML).
        /// </summary>
        public ThemePropertySetter()
        {
        }

        /// <summary>
        /// Creates a setter of the named property to the value.
        /// </summary>
        public ThemePropertySetter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Name of the theme property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value to set.
        /// </summary>
        public object Value { get; set; }
    }
}
