/*
 * Declares a disposable ICCFService that creates proxy writable bitmaps of a given pixel size and
 * sets a text box's undo limit.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using TORRILOR.Service;

namespace CommonUI.DotNetThreeFive
{
    public interface IDotNetThreeFiveService :
        ICCFService,
        IDisposable
    {
        IProxyWriteableBitmap CreateWriteableBitmap(int width, int height);

        void SetTextBoxBaseUndoLimit(TextBoxBase textBox, int value);
    }
}
