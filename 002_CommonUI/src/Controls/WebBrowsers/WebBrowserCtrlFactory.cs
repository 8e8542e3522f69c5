namespace CommonUI.Controls.WebBrowsers
{
  /// <summary>
  /// Factory to get web controls.
  /// </summary>
  public static class WebBrowserCtrlFactory
  {
    /// <summary>
    /// An enum describing the different types of web browsers that we support.
    /// </summary>
    public enum WebBrowserType
    {
      /// <summary>
      /// Not defined.
      /// </summary>
      None = 0,

      /// <summary>
      /// Base wpf web browser.
      /// </summary>
      WpfNative = 1,

      /// <summary>
      /// The eo web browser
      /// </summary>
      EOWebBrowser = 2,

      /// <summary>
      /// No choice made: the control picks its default browser.
      /// </summary>
      Default = 3,
    }

    /// <summary>
    /// Creates the specified options.
    /// </summary>
    /// <param name="options">The options.</param>
    /// <returns> The web browser</returns>
    public static WebBrowserBase Create(WebBrowserType options)
    {
      WebBrowserBase ws = null;
      // Only EOWebBrowser gives the EO control. None, Default and any other value fall back to the
      // IE control, the same as WpfNative.
      switch (options)
      {
          case WebBrowserType.WpfNative:
              ws = new WebBrowserCtrlIE();
              break;
          case WebBrowserType.EOWebBrowser:
              // The first construction runs the EO static constructor, which clears its cache
              // folder and sets the runtime license.
              ws = new WebBrowserCtrlEO();
              break;
          default:
              ws = new WebBrowserCtrlIE();
              break;
      }

      return ws;
    }
  }
}
