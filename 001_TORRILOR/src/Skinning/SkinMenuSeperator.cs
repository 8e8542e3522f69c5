/*
 * Adds a separator entry that differs from SkinMenuItem only by its type.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using TORRILOR.Lobby;

namespace TORRILOR.Skinning
{
    public class SkinMenuSeperator : SkinMenuItem
    {
        public SkinMenuSeperator()
        {
        }
    }
}
