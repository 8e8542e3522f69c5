/*
 * Declares the handler signature for events that carry NewWindowEventArgs from a sender.
 */
using System.Windows.Controls;

namespace CommonUI.Controls.WebBrowsers
{
    public delegate void NewWindowEventHandler(object sender, NewWindowEventArgs e);
}
