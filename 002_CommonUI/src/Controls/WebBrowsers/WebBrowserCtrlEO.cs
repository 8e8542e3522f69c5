namespace CommonUI.Controls.WebBrowsers
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Windows;
  using System.Windows.Threading;
  using TORRILOR.Service;
  using TORRILOR.Util;
  using TORRILOR.Web;

  using CommonUI.Util;

  using EO.WebBrowser;

  using Exception=System.Exception;

  /// <summary>
  /// Eo implementation of the web browser control.
  /// </summary>
  public class WebBrowserCtrlEO : WebBrowserBase
  {
    /// <summary>
    /// The web browser control.
    /// </summary>
    private readonly EO.Wpf.WebControl _webControl;

    /// <summary>
    /// The file we have downloaded.
    /// </summary>
    private string _downloadedFile;

    /// <summary>
    /// If we have initialized our events yet.
    /// </summary>
    private bool _eventsInizialized;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebBrowserCtrlEO"/> class.
    /// </summary>
    /// <param name="webView">Backend web view.</param>
    public WebBrowserCtrlEO(EO.Wpf.WebView webView)
        : this()
    {
      // This replaces the view created by the default constructor. Handlers are attached later in
      // OpenBrowser, to whichever view is set at that time.
      this._webControl.WebView = webView;
    }

    /// <summary>
    /// Initializes static members of the <see cref="WebBrowserCtrlEO"/> class. 
    /// Static constructor.
    /// </summary>
    static WebBrowserCtrlEO()
    {
      // clear EO cache folder on startup
      var webCache = Path.Combine(Path.GetTempPath(), "EO41BA6C6C1C37496BA012D05B52DFC14C");
      // The cache folder is deleted once per process. If that fails, it is only logged and the
      // same folder is still used.
      try
      {
        Directory.Delete(webCache, true);
      }
      catch (Exception ex)
      {
        Log.Warning("Unable to cleanup EO cache folder: " + ex.Message);
      }

      // The cache path and license are set in the static constructor, so they are in place before
      // any instance constructor creates a WebControl.
      EO.WebBrowser.Runtime.CachePath = webCache;
      EO.WebBrowser.Runtime.AddLicense("YOUR_EO_LICENSE_KEY");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WebBrowserCtrlEO"/> class.
    /// </summary>
    public WebBrowserCtrlEO()
    {
      this._webControl = new EO.Wpf.WebControl();
      this.Content = this._webControl;

      // Every Visibility change on this control is copied to the inner WebControl.
      DependencyPropertyDescriptor.FromProperty(VisibilityProperty, typeof(FrameworkElement)).AddValueChanged(this, (a, b) => this._webControl.Visibility = this.Visibility);
    }

    #endregion // Constructors

    #region Public Methods

    /// <summary>
    /// Cleanly closes the web browser
    /// </summary>
    public override void CloseBrowser()
    {
      // This detaches exactly the handlers OpenBrowser attached. The flag stops a second close
      // from detaching them again.
      if (this._eventsInizialized)
      {
        this._webControl.WebView.TitleChanged -= this.WebBrowserHost_DocumentTitleChanged;

        // Do not listen to the onquit, it gets called before we cleanup, instead listen to when browser closed cleanly
        this._webControl.WebView.Closed -= this.WebBrowserHost_Closed;
        this._webControl.WebView.BeforeNavigate -= this.WebBrowserHost_BeforeNavigate;
        this._webControl.WebView.IsLoadingChanged -= this.WebView_IsLoadingChanged;
        this._webControl.WebView.NewWindow -= this.WebView_NewWindow;
        this._webControl.WebView.BeforeDownload -= this.WebView_BeforeDownload;
        this._webControl.WebView.DownloadCompleted -= this.WebView_DownloadCompleted;
        this._webControl.WebView.CertificateError -= this.WebViewOnCertificateError;
        this._eventsInizialized = false;
      }

      // Handlers are removed before Dispose, so the Closed event raised by Close(true) does not
      // call CloseBrowser again. Listeners are told only after the view is closed.
      this.Dispose();
      this.OnBrowserClosing();
      this.m_IsClosing = true;
    }

    /// <summary>
    /// Disposes the <see cref="WebBrowserCtrlEO"/> object.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();

      // The view is closed after the base disposal. This runs from CloseBrowser as well as from
      // direct Dispose calls.
      this._webControl.WebView.Close(true);
    }

    #endregion // Public Methods

    #region Protected Methods

    /// <summary>
    /// Performs the navigation of web document represented by Uri in the browser control.
    /// </summary>
    /// <param name="uri">The uri to navigate to</param>
    protected override void DoNavigate(Uri uri)
    {
      this._webControl.WebView.Url = uri.ToString();
    }

    /// <summary>
    /// Opens the web browser with no navigation.
    /// </summary>
    /// <param name="navigate">If true, will navigate to the source.</param>
    protected override void OpenBrowser(bool navigate)
    {
      // The flag keeps repeated OpenBrowser calls from attaching the handlers twice.
      if (!this._eventsInizialized)
      {
        // Listen for events
        this._webControl.WebView.TitleChanged += this.WebBrowserHost_DocumentTitleChanged;

        // Do not listen to the onquit, it gets called before we cleanup, instead listen to when browser closed cleanly
        this._webControl.WebView.Closed += this.WebBrowserHost_Closed;
        this._webControl.WebView.BeforeNavigate += this.WebBrowserHost_BeforeNavigate;
        this._webControl.WebView.IsLoadingChanged += this.WebView_IsLoadingChanged;
        this._webControl.WebView.NewWindow += this.WebView_NewWindow;
        this._webControl.WebView.BeforeDownload += this.WebView_BeforeDownload;
        this._webControl.WebView.DownloadCompleted += this.WebView_DownloadCompleted;
        this._webControl.WebView.CertificateError += this.WebViewOnCertificateError;
        this._eventsInizialized = true;
      }

      // Navigate to the source if we have one
      if (navigate && this.Source != null)
      {
        this.InternalNavigate(this.Source);
      }
    }

    #endregion // Protected Methods

    #region Event Handlers

    private void WebViewOnCertificateError(object sender, CertificateErrorEventArgs e)
    {
      // The code is compared through its string form. Only this one value is logged, and nothing
      // in the event arguments is changed here.
      if (e.ErrorCode.ToString() == "-214")
      {
        Log.Warning("Certificate error rejected: " + e.ErrorCode);
      }
    }

    /// <summary>
    /// Called when a download has completed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="DownloadEventArgs"/> instance containing the event data.</param>
    private void WebView_DownloadCompleted(object sender, DownloadEventArgs e)
    {
      // Only downloads that pass IsAdobeUrl are launched and then close the browser.
      // BeforeDownload stored the file path under the same check.
      if (IsAdobeUrl(e.Item.Url))
      {
        // Launch our downloaded file.
        try
        {
          // Launch failures are ignored, and the message and close still follow.
          Process.Start(this._downloadedFile);
        }
        catch
        {
        }

        ServiceLocator.Get<TORRILOR.View.IDefaultDialogServices>().ShowMessage(MiscTextId.ATTENTIONTAG, MiscTextId.ADOBE_INSTALL_FINAL);
        this.CloseBrowser();
      }
    }

    /// <summary>
    /// Called when [new window].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="NewWindowEventArgs"/> instance containing the event data.</param>
    private void WebView_NewWindow(object sender, EO.WebBrowser.NewWindowEventArgs e)
    {
      // A request without a WebView has nowhere to load, so it is dropped.
      if (e.WebView == null)
      {
        // Block new windows
        return;
      }

      // A popup counts as required for embedded-layout URLs or windows whose name contains
      // "SignIn". Every other window is still passed to OnNewWindow.
      var popupDialogRequired = e.TargetUrl.Contains("layout=embedded") || e.WebView.WindowName.Contains("SignIn");

      // This event was invoked in the native Javascript context,
      // We need to use BeginInvoke to move the call to the WPF UI thread.
      DispatcherHelper.BeginInvoke(
          Dispatcher,
          new TORRILOR.Util.Action(() => this.OnNewWindow(new Uri(e.TargetUrl), e.Width ?? 0, e.Height ?? 0, e.WebView.WindowName, true, popupDialogRequired, e.WebView)),
          DispatcherPriority.Input);

      // Accepted is set synchronously, while the queued OnNewWindow runs later on the UI thread.
      e.Accepted = popupDialogRequired;
    }

    /// <summary>
    /// Called when [before download].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="BeforeDownloadEventArgs"/> instance containing the event data.</param>
    private void WebView_BeforeDownload(object sender, BeforeDownloadEventArgs e)
    {
      if (IsAdobeUrl(e.Item.Url))
      {
        var filename = Path.GetFileName(e.Item.Url);
        // The file is saved to the Desktop under the URL's last path segment. For example,
        // ".../files/setup.exe" is saved as Desktop\setup.exe.
        e.FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + filename;
        this._downloadedFile = e.FilePath;
      }
    }

    /// <summary>
    /// Determines whether the url is hosted on adobe.com or one of its sub domains.
    /// </summary>
    /// <param name="url">The url.</param>
    /// <returns>True if the url host belongs to adobe.com.</returns>
    private static bool IsAdobeUrl(string url)
    {
      Uri uri;
      // Null, empty and non-absolute strings are rejected before any host check.
      if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
      {
        return false;
      }

      if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
      {
        return false;
      }

      var host = uri.Host;
      // The host must match exactly or end with the dot-prefixed domain. A subdomain passes, but a
      // host that only ends with the same letters without the dot does not.
      return host.Equals("adobe.com", StringComparison.OrdinalIgnoreCase)
          || host.EndsWith(".adobe.com", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Navigation starts or finish.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void WebView_IsLoadingChanged(object sender, EventArgs e)
    {
      this.IsNavigating = this._webControl.WebView.IsLoading;
      this.OnIsNavigatingChanged();
    }

    /// <summary>
    /// Webs the browser host_ navigating.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="BeforeNavigateEventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_BeforeNavigate(object sender, BeforeNavigateEventArgs e)
    {
      // Handle any uri interception
      var interceptor = ServiceLocator.Get<IUriInterceptor>();
      // With no interceptor registered, navigation goes ahead unchecked.
      if (interceptor == null)
      {
        return;
      }

      Uri uri = null;
      try
      {
        // A URL that cannot be parsed is logged and let through.
        uri = new Uri(e.NewUrl);
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      if (uri != null)
      {
        var command = UriInterceptorCommand.None;
        // Invoke blocks until the interceptor has run on the UI thread, so command is set before
        // it is read and before the event returns.
        this.Dispatcher.Invoke(new System.Action(() => command = interceptor.ProcessUri(uri, this)), new object[0]);
        if (command != UriInterceptorCommand.None)
        {
          // Any command other than None cancels the navigation, and only Close does more.
          e.Cancel = true;
        }

        switch (command)
        {
            case UriInterceptorCommand.Close:
            this.CloseBrowser();
            break;
        }
      }
    }

    /// <summary>
    /// Webs the browser host_ document title changed.    
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_DocumentTitleChanged(object sender, EventArgs e)
    {
      // Get the title
      this.Title = this._webControl.WebView.Title;
      this.OnTitleChanged();
    }

    /// <summary>
    /// Webs the browser host_ quit.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void WebBrowserHost_Closed(object sender, EventArgs e)
    {
      // If the view closes on its own, this runs the full close path, which also detaches this
      // handler.
      this.CloseBrowser();
    }

    #endregion // Event Handlers
  }
}
