using System;

namespace CommonUI.Controls
{
    /// <summary>
    /// The item an <see cref="AnimatingPanel"/> moves to and the one it leaves; setting Cancel
    /// while it is changing skips the item.
    /// </summary>
    public class CurrentItemChangedEventArgs : EventArgs
    {
        /// <summary>The two items of the change.</summary>
        public CurrentItemChangedEventArgs(object currentItem, object previousItem)
        {
            CurrentItem = currentItem;
            PreviousItem = previousItem;
        }

        /// <summary>The item shown next (or now).</summary>
        public object CurrentItem { get; private set; }

        /// <summary>The item shown before.</summary>
        public object PreviousItem { get; private set; }

        /// <summary>Set by a CurrentItemChanging handler to skip CurrentItem.</summary>
        public bool Cancel { get; set; }
    }
}
