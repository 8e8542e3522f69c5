using System.Security.Permissions;
using System.Windows;

using CommonUI.Windows;
using TORRILOR.Service;
using TORRILOR;
using TORRILOR.Util;

// Logic: This screen layout persists to disk, and attempts to reproduce windows
// where they have been left since the last instance.

namespace CommonUI.Layouts
{
    /// <summary>
    /// A layout flagged to persist, with otherwise all the base behavior.
    /// </summary>
    internal class PersistentLayout : Layout
    {
        #region Constructors (2)
        public PersistentLayout() : this("PersistentLayout")
        {
        }

        public PersistentLayout(string name) : base(name)
        {
            // Marks this layout to be saved, unlike the base default.
            this.IsPersistent = true;
        }
        #endregion Constructors

    }
}
