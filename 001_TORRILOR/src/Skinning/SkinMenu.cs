using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// A menu a skin defines; its entries are the XAML content.
    /// </summary>
    [ContentProperty("Items")]
    public class SkinMenu : ICloneable
    {
        /// <summary>
        /// Creates an empty menu.
        /// </summary>
        public SkinMenu()
        {
            Items = new List<SkinMenuItem>();
        }

        /// <summary>
        /// The menu's entries.
        /// </summary>
        public List<SkinMenuItem> Items { get; set; }

        /// <summary>
        /// Deep copy: every entry is cloned.
        /// </summary>
        public object Clone()
        {
            SkinMenu clone = new SkinMenu();
            if (Items != null)
            {
                Items.ForEach(item => clone.Items.Add((SkinMenuItem)item.Clone()));
            }
            return clone;
        }
    }
}
