using System;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// The theme a context held before and after a change.
    /// </summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ThemeChangedEventArgs(ThemeDefinition oldValue, ThemeDefinition newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// The theme before the change (may be null).
        /// </summary>
        public ThemeDefinition OldValue { get; private set; }

        /// <summary>
        /// The theme after the change (may be null).
        /// </summary>
        public ThemeDefinition NewValue { get; private set; }
    }
}
