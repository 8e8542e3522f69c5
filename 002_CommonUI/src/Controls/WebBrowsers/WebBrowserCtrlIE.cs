namespace CommonUI.Controls.WebBrowsers
{
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Navigation;
  using TORRILOR.Service;
  using TORRILOR.Util;
  using TORRILOR.Web;

  /// <summary>
  /// Internet Explorer implementation of the web browser control.
  /// </summary>
  public class WebBrowserCtrlIE : WebBrowserBase
  {
    /// <summary>
    /// The web browser object
    /// </summary>
    private System.Windows.Controls.WebBrowser webBrowser;

    /// <summary>
    /// If we have initialized our events yet.
    /// </summary>
    private bool eventsInizialized;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebBrowserCtrlIE"/> class.
    /// </summary>
    public WebBrowserCtrlIE()
    {
      this.webBrowser = new System.Windows.Controls.WebBrowser();
      this.Content = this.webBrowser;
      // Every Visibility change on this control is copied to the inner WebBrowser.
      DependencyPropertyDescriptor.FromProperty(VisibilityProperty, typeof(FrameworkElement)).AddValueChanged(this, (a, b) => this.webBrowser.Visibility = this.Visibility);
    }

    #endregion // Constructors

    #region Public Methods

    /// <summary>
    /// Cleanly closes the web browser
    /// </summary>
    public override void CloseBrowser()
    {
      // Unlike the EO control, listeners are told first, and this method does not dispose
      // anything.
      this.OnBrowserClosing();

      if (this.eventsInizialized)
      {
          this.webBrowser.LoadCompleted -= this.WebBrowserOnLoadCompleted;
        this.webBrowser.Navigated -= this.WebBrowserHost_Navigated;
        this.webBrowser.Navigating -= this.WebBrowserHost_Navigating;
        // Handlers are removed first, so this blank navigation is not intercepted. The page is
        // unloaded while the control stays usable for a later OpenBrowser.
        this.webBrowser.Navigate("about:blank");
        this.eventsInizialized = false;
      }
    }

    /// <summary>
    /// Disposes the <see cref="WebBrowserCtrlIE"/> object.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();
      this.webBrowser.Dispose();
    }

    #endregion // Public Methods

    #region Protected Methods

    /// <summary>
    /// Performs the navigation of web document represented by Uri in the browser control.
    /// </summary>
    /// <param name="uri">The uri to navigate to</param>
    protected override void DoNavigate(Uri uri)
    {
      this.webBrowser.Navigate(uri);
    }

    /// <summary>
    /// Opens the web browser with no navigation.
    /// </summary>
    /// <param name="navigate">If true, will navigate to the source.</param>
    protected override void OpenBrowser(bool navigate)
    {
      // The flag keeps repeated OpenBrowser calls from attaching the handlers twice.
      if (!this.eventsInizialized)
      {
          // Listen for events
          this.webBrowser.LoadCompleted += this.WebBrowserOnLoadCompleted;
        this.webBrowser.Navigated += this.WebBrowserHost_Navigated;
        this.webBrowser.Navigating += this.WebBrowserHost_Navigating;

        this.eventsInizialized = true;
      }

      // Navigate to the source if we have one
      if (navigate && this.Source != null)
      {
        this.InternalNavigate(this.Source);
      }
    }

    #endregion // Protected Methods

    #region Event Handlers

    private void WebBrowserOnLoadCompleted(object sender, NavigationEventArgs e)
    {
      // Title comes from the loaded HTML document. Non-HTML content leaves Title unchanged.
      mshtml.IHTMLDocument2 doc = this.webBrowser.Document as mshtml.IHTMLDocument2;
      if (doc != null)
      {
        this.Title = doc.title;
      }

      this.IsNavigating = false;
    }

    /// <summary>
    /// Webs the browser host_ navigated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="NavigationEventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_Navigated(object sender, NavigationEventArgs e)
    {
      // Navigated fires before the document finishes loading, so navigation counts as in progress
      // until LoadCompleted.
      this.IsNavigating = true;
    }

    /// <summary>
    /// Webs the browser host_ navigating.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Navigation.NavigatingCancelEventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_Navigating(object sender, NavigatingCancelEventArgs e)
    {
      // A navigation with no Uri, such as one to a string or stream, skips interception.
      if (e.Uri == null)
      {
        return;
      }

      // Handle any uri interception
      var interceptor = ServiceLocator.Get<IUriInterceptor>();
      if (interceptor == null)
      {
        return;
      }

      // The WPF WebBrowser raises Navigating on the UI thread, so the interceptor is called
      // directly here without a Dispatcher.Invoke.
      var command = interceptor.ProcessUri(e.Uri, this);
      if (command != UriInterceptorCommand.None)
      {
        e.Cancel = true;
      }

      switch (command)
      {
          case UriInterceptorCommand.Close:
          this.CloseBrowser();
          break;
      }
    }

    /// <summary>
    /// Webs the browser host_ quit.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_Closed(object sender, EventArgs e)
    {
      this.CloseBrowser();
    }

    #endregion // Event Handlers
  }
}
