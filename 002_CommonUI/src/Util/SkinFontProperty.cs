/*
 * Each property is its own bit, so any set of them combines.
 */
using System;

namespace CommonUI.Util
{
    [Flags]
    public enum SkinFontProperty {
        None = 0, 
        Color = 1, 
        Size = 2, 
        Style = 4, 
        Weight = 8, 
        Alignment = 16
    }
}
