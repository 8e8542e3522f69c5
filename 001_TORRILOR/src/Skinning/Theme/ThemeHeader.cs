using System;
using System.Collections.Generic;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Describes a theme without loading it: its identity, whether it may be changed, its preview
    /// image and the property values a user saved over it. Custom themes are stored serialized.
    /// </summary>
    [Serializable]
    public class ThemeHeader : ICloneable
    {
        /// <summary>
        /// Creates an empty, unlocked header.
        /// </summary>
        public ThemeHeader()
        {
            Identifier = string.Empty;
            Name = string.Empty;
            PropertyOverrides = new List<ThemePropertySetter>();
        }

        /// <summary>
        /// Unique id of the theme; for the skin's own themes also the asset id of its definition.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Display name of the theme.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// True for the themes the skin ships; those are never overwritten or deleted.
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Asset id of the theme's preview image.
        /// </summary>
        public string PreviewAssetID { get; set; }

        /// <summary>
        /// Property values applied over the definition when the theme is loaded.
        /// </summary>
        public List<ThemePropertySetter> PropertyOverrides { get; set; }

        /// <summary>
        /// True for a theme listed only in debug builds.
        /// </summary>
        public bool ShowDebugOnly { get; set; }

        /// <summary>
        /// Copies the header; the override list is copied, its setters are shared.
        /// </summary>
        public object Clone()
        {
            ThemeHeader clone = (ThemeHeader)MemberwiseClone();
            clone.PropertyOverrides = PropertyOverrides == null ? null : new List<ThemePropertySetter>(PropertyOverrides);
            return clone;
        }
    }
}
