using System;
using System.Windows;
using TORRILOR;
using TORRILOR.View;

namespace PokerClient.UI.GameViews
{
    /// <summary>
    /// Helper class to map between TORRILOR enum values and UI based enum values.
    /// </summary>
    public static class GameViewHelpers
    {
        /// <summary>
        /// Convert <see cref="GameViewResizeMode"/> to <see cref="ResizeMode"/>
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static ResizeMode GameViewResizeModeToWindowsResizeMode(GameViewResizeMode mode)
        {
            switch (mode)
            {
                case GameViewResizeMode.CanResize:
                    return ResizeMode.CanResize;
                case GameViewResizeMode.CanMinimize:
                    return ResizeMode.CanMinimize;
                case GameViewResizeMode.CanResizeWithGrip:
                    return ResizeMode.CanResizeWithGrip;
                // NoResize and any unlisted value map to NoResize. The other three modes map to
                // the WPF mode of the same name.
                case GameViewResizeMode.NoResize:
                default:
                    return ResizeMode.NoResize;
            }
        }
    }
}
