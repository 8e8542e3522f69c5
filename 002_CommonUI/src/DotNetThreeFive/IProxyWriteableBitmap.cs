/*
 * Exposes a writable bitmap's size, its displayable source and copying pixels in from unmanaged
 * memory.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CommonUI.DotNetThreeFive
{
    public interface IProxyWriteableBitmap
    {
        int PixelWidth { get; }
        int PixelHeight { get; }
        BitmapSource Source { get; }
        /// <summary>
        /// The stride is the byte distance between rows in sourceBuffer.
        /// </summary>
        void WritePixels(Int32Rect sourceRect, IntPtr sourceBuffer, int sourceBufferSize, int sourceBufferStride, int destinationX, int destinationY);
    }
}
