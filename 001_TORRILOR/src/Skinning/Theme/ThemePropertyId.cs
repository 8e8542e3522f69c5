namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Names the theme property a binding reads.
    /// </summary>
    public class ThemePropertyId
    {
        /// <summary>
        /// Creates the id of the named property.
        /// </summary>
        public ThemePropertyId(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name of the theme property.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The property name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
