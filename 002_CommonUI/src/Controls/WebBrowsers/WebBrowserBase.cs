using System;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Web;
using TORRILOR.Util;

using CommonUI.Util;

namespace CommonUI.Controls.WebBrowsers
{
public class NewWindowEventArgs : EventArgs
{
    public Uri NewUri { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public string WindowName { get; set; }
    public bool CanResize { get; set; }
    public bool PopupDialogRequired { get; set; }
    public object WebViewInstance { get; set; }
}

public abstract class WebBrowserBase : UserControl, IInternalBrowser
{
    /// <summary>
    /// WPF runs OnSourceChanged only when the new value differs, so assigning an equal Uri causes
    /// no navigation.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
                           DependencyProperty.Register("Source", typeof(Uri),
                                                       typeof(WebBrowserBase),
                                                       new FrameworkPropertyMetadata(OnSourceChanged));

    public static readonly DependencyProperty IsNavigatingProperty =
                           DependencyProperty.Register("IsNavigating", typeof(Boolean),
                                                       typeof(WebBrowserBase),
                                                       new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty ShowInternalNavigationProperty =
                           DependencyProperty.Register("ShowInternalNavigation", typeof(Boolean),
                                                       typeof(WebBrowserBase),
                                                       new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty ShowStatusBarProperty =
                           DependencyProperty.Register("ShowStatusBar", typeof(Boolean),
                                                       typeof(WebBrowserBase),
                                                       new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty TitleProperty =
                           DependencyProperty.Register("Title", typeof(string),
                                                       typeof(WebBrowserBase),
                                                       new FrameworkPropertyMetadata(string.Empty));

    protected WebBrowserBase()
    {
        // The Loaded and Unloaded handlers open and close the browser together with the control's
        // lifetime.
        m_LogChannel = Log.FindOrCreate("Browser");

        // Handle the Browser Loaded event
        Loaded += BrowserCtrlBase_Loaded;
        Unloaded += BrowserCtrlBase_Unloaded;
    }

    public event EventHandler BrowserClosing;
    public event EventHandler TitleChanged;
    public event NewWindowEventHandler NewWindow;
    public event EventHandler IsNavigatingChanged;

    #region IInternalBrowser Properties & Methods

    //
    // Allow XAML to use binding on the Browser Source
    //
    public Uri Source
    {
        get { return (Uri)GetValue(SourceProperty); }
        set { SetValue(SourceProperty, value); }
    }

    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var wb = (WebBrowserBase)d;
        Uri oldSource = (Uri)e.OldValue;
        Uri newSource = wb.Source;
        // wb.Source equals e.NewValue at this point.
        wb.OnSourceChanged(oldSource, newSource);
    }

    protected virtual void OnSourceChanged(Uri oldSource, Uri newSource)
    {
        // Only navigate when we're loaded
        if (IsLoaded)
        {
            // Before loading, the Uri is only stored. OpenBrowser() runs from Loaded with navigate
            // set to true.
            InternalNavigate(newSource);
        }
    }

    /// <value>Returns true iff the WebBrowserBase is currently navigating.</value>
    public bool IsNavigating
    {
        get { return (bool)GetValue(IsNavigatingProperty); }
        set { SetValue(IsNavigatingProperty, value); }
    }

    /// <value>Returns true iff the WebBrowserBase should display it's own internal navigation.</value>
    public bool ShowInternalNavigation
    {
        get { return (bool)GetValue(ShowInternalNavigationProperty); }
        set { SetValue(ShowInternalNavigationProperty, value); }
    }

    /// <value>Returns true iff the WebBrowserBase should display it's own internal status bar.</value>
    public bool ShowStatusBar
    {
        get { return (bool)GetValue(ShowStatusBarProperty); }
        set { SetValue(ShowStatusBarProperty, value); }
    }
    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }

    #region Members not currently supported

    /// <summary>
    /// Fixed values. Assignments are ignored.
    /// </summary>
    public bool Modal
    {
        get { return false; }
        set { }
    }
    public object Owner
    {
        get { return null; }
        set { }
    }

    #endregion

    public virtual void CloseBrowser()
    {
        // The base implementation ends in Dispose, which detaches the Loaded and Unloaded
        // handlers.
        Dispose();
    }

    public void Navigate(Uri uri)
    {
        // Call the overload which takes the uiTarget, but pass null for the uiTarget
        Navigate(uri, null, string.Empty);
    }

    /// <summary>
    /// Navigates the component to the specified Uri and loads the content.
    /// </summary>
    /// <param name="uri">The Uri of the page to display in the browser.</param>
    /// <param name="uiTarget">Specifies a UI window that the browser should navigate</param>
    /// <param name="windowName">Specifies a browser window that the browser can be navigate</param>
    public void Navigate(Uri uri, object uiTarget, string windowName)
    {
        // Have to make sure that this method executes in the UI thread.
        if (!Dispatcher.CheckAccess())
        {
            // The call is queued on the UI thread and this method returns before navigating.
            // uiTarget and windowName are not used in either path.
            DispatcherHelper.BeginInvoke(Dispatcher, new TORRILOR.Util.Action(
                                                      delegate { Navigate(uri); }));
            return;
        }

        Source = uri;
    }

    public IWebBrowser Navigate(WebLink link)
    {
        return Navigate(link, null);
    }

    public IWebBrowser Navigate(WebLink link, object uiTarget)
    {
        DebugUtil.AssertNotNull(link);

        if (null == link)
        {
            // A null link is ignored, and the caller gets this browser back unchanged.
            return this;
        }

        // Have to make sure that this method executes in the UI thread.
        if (!Dispatcher.CheckAccess())
        {
            // Returns immediately. Navigation happens later on the UI thread.
            DispatcherHelper.BeginInvoke(Dispatcher, new TORRILOR.Util.Action(
                                                      delegate { Navigate(link); }));
            return this;
        }

        // Configure Browser Control UI props
        ShowInternalNavigation = link.ShowInternalNavigation;
        // Both flags are set before Source, so they are in place when the Source change starts
        // navigation.
        ShowStatusBar = link.ShowStatusBar;
        Source = link.ResolvedUri;

        return this;
    }

    public void Refresh()
    {
        Uri uri = Source;
        // need to manually change source to force reload
        Source = new Uri("about:blank");
        // If Source is null, both assignments reach InternalNavigate, which ignores null. If
        // Source is already about:blank, neither assignment counts as a change and no reload
        // happens.
        Source = uri;
    }

    public void Reload()
    {
        Uri uri = Source;
        // After CloseBrowser runs, the base Loaded/Unloaded handlers are detached, so this
        // OpenBrowser call is the only reopen.
        CloseBrowser();
        OpenBrowser(); // Re-create the whole browser
        // need to manually change source to force reload
        Source = new Uri("about:blank");
        Source = uri;
    }
    #endregion

    public void OpenBrowser()
    {
        OpenBrowser(true);
    }

    public virtual void Dispose()
    {
        Loaded -= BrowserCtrlBase_Loaded;
        Unloaded -= BrowserCtrlBase_Unloaded;
    }

    /// Browser UserControl has been LOADED
    private void BrowserCtrlBase_Loaded(object sender, RoutedEventArgs e)
    {
        OpenBrowser();
    }

    /// Browser UserControl has been UNLOADED
    private void BrowserCtrlBase_Unloaded(object sender, RoutedEventArgs e)
    {
        // Detaches itself before closing, so one unload closes the browser at most once.
        Unloaded -= BrowserCtrlBase_Unloaded;
        CloseBrowser();
    }

    protected void InternalNavigate(Uri uri)
    {
        DebugUtil.AssertNotNull(uri);

        // Release builds skip a null Uri silently after the debug assert.
        if (uri == null)
        {
            return;
        }

        // This method will result in the NavigateComplete being fired.
        try
        {
            // Set before DoNavigate, and cleared here only on failure. Otherwise it stays true
            // until something else clears it. Setting it raises no IsNavigatingChanged event,
            // because the property has no change callback.
            IsNavigating = true;
            DoNavigate(uri);
        }
        catch (Exception e)
        {
            // Cancel navigating when we have an exception
            IsNavigating = false;
            // The exception is logged and not rethrown.
            m_LogChannel.Error(e);
        }
    }

    protected void OnTitleChanged()
    {
        if (TitleChanged != null)
            TitleChanged(this, new EventArgs());
    }

    protected void OnBrowserClosing()
    {
        // Not raised while m_IsClosing is set.
        if (!m_IsClosing && BrowserClosing != null)
            BrowserClosing(this, new EventArgs());
    }

    protected void OnIsNavigatingChanged()
    {
        if (IsNavigatingChanged != null)
            IsNavigatingChanged(this, new EventArgs());
    }

    protected void OnNewWindow(Uri uri, int width, int height, string windowName,
                               bool canResize, bool popupDialogRequired,
                               object webViewInstance)
    {
        // Without subscribers no arguments are built.
        if (NewWindow != null)
        {
            var e = new NewWindowEventArgs
                    {
                        NewUri = uri, Width = width, Height = height, WindowName = windowName,
                        CanResize = canResize, PopupDialogRequired = popupDialogRequired,
                        WebViewInstance = webViewInstance
                    };
            NewWindow(this, e);
        }
    }

    #region Protected Members

    /// <summary>
    /// Gets called when we need to navigate to a new Uri.  Descendants
    /// should implement the specific logic to navigate to a new Uri.
    /// </summary>
    /// <param name="uri">Uri that we are navigating to.</param>
    protected abstract void DoNavigate(Uri uri);

    /// <summary>
    /// Gets called when we need to open the browser control.  Descendants
    /// should implement the specific logic to open the browser.
    /// </summary>
    protected abstract void OpenBrowser(bool navigate);

    protected TORRILOR.Util.LogChannel m_LogChannel;
    protected bool m_IsClosing = false;

    #endregion
}
}
