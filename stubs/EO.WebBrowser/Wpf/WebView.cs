// Stand-in for the commercial EO.Wpf browser control (no registry serves it): only the members the client calls.
namespace EO.Wpf
{
    /// <summary>
    /// The WPF flavour of the browser view.
    /// </summary>
    public class WebView : EO.WebBrowser.WebView
    {
    }
}
