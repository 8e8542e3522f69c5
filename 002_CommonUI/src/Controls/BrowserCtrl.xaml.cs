/*
 * Hosts an inner browser, built by WebBrowserCtrlFactory when the control loads and placed in
 * WebBrowserContainer, and drives it through the Source dependency property. Once the control is
 * loaded, every change of Source opens the inner browser if needed and navigates it. The Navigate
 * overloads queue calls from other threads on the dispatcher and drop calls made before Loaded;
 * otherwise they end by assigning Source. Events from the inner browser are copied into Title and
 * IsNavigating, or re-raised with this control as sender. The control's Visibility is copied onto
 * the container by a value-changed handler that Loaded re-adds and Unloaded removes.
 */
using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Web;
using CommonUI.Controls.WebBrowsers;
using CommonUI.Util;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Controls
{
	/// <summary>
	/// Interaction logic for BrowserCtrl.xaml
	/// </summary>
	public partial class BrowserCtrl : UserControl, IInternalBrowser
	{
		#region Fields
		/// <summary>
		/// Every change of Source, whether from code or a binding, goes through OnSourceChanged.
		/// Assigning an equal Uri raises no change, so it starts no navigation.
		/// </summary>
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(Uri), typeof(BrowserCtrl), new FrameworkPropertyMetadata(OnSourceChanged));
		/// <summary>
		/// Set true just before each navigation, then copied from the inner browser's IsNavigating
		/// whenever that browser reports a change.
		/// </summary>
		public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register("IsNavigating", typeof(bool), typeof(BrowserCtrl), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty ShowInternalNavigationProperty = DependencyProperty.Register("ShowInternalNavigation", typeof(bool), typeof(BrowserCtrl), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty ShowRewardsNavigationProperty = DependencyProperty.Register("ShowRewardsNavigation", typeof(bool), typeof(BrowserCtrl), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty ShowStatusBarProperty = DependencyProperty.Register("ShowStatusBar", typeof(bool), typeof(BrowserCtrl), new FrameworkPropertyMetadata(false));
		/// <summary>
		/// Overwritten with the inner browser's title each time it raises TitleChanged.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(BrowserCtrl), new FrameworkPropertyMetadata(string.Empty));
		
		private Uri m_NewSource;
		private object m_NewTarget;
		private LogChannel m_LogChannel;
		/// <summary>
		/// True from the inner browser's OpenBrowser call until CloseBrowser or Unloaded resets it.
		/// </summary>
		private bool eventsInizialized = false;
		/// <summary>
		/// Null until the first Loaded, and each Loaded replaces it with a newly created instance.
		/// </summary>
		private WebBrowserBase webBrowser;
		private EventHandler visibilityChanged;
		/// <summary>
		/// Read only in Loaded, so a new value takes effect the next time the control loads.
		/// </summary>
		private WebBrowserCtrlFactory.WebBrowserType _type;
		#endregion Fields

		#region WebBrowserCtrl Object Model
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "It's okay for YouTube to fail")]
		public BrowserCtrl()
		{
			InitializeComponent();
            m_LogChannel = Log.FindOrCreate("Browser");
			
			this.Loaded += this.BrowserCtrl_Loaded;
			this.Unloaded += this.BrowserCtrl_Unloaded;
			// Kept in a field so that the very same delegate can be removed again in Loaded and
			// Unloaded.
			this.visibilityChanged = (a, b) => this.WebBrowserContainer.Visibility = this.Visibility;
			// Registered here so visibility is copied even before the first load. Loaded removes
			// and re-adds it, so it is attached once after an unload and reload.
			DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(FrameworkElement)).AddValueChanged(this,
				this.visibilityChanged);
		}
		/// <summary>
		/// Creates a browser ctrl with the specified type
		/// </summary>
		/// <param name="type"></param>
		public BrowserCtrl(WebBrowserCtrlFactory.WebBrowserType type)
			: this()
		{
			// Must be set before Loaded, where the factory reads it and turns Default into
			// WpfNative.
			this.Type = type;
		}
		#endregion
		#region WebBrowserCtrl DependencyProperties
		public Uri Source
		{
			get { return (Uri)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}
		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrowserCtrl browser = (BrowserCtrl)d;
			Uri oldSource = (Uri)e.OldValue;
			Uri newSource = browser.Source;
			browser.OnSourceChanged(oldSource, newSource);
		}
		protected virtual void OnSourceChanged(Uri oldSource, Uri newSource)
		{
			// Before load nothing happens here; Loaded later navigates to whatever Source holds at
			// that point.
			if (this.IsLoaded)
			{
				this.InternalNavigate(newSource);
			}
		}
		public bool IsNavigating
		{
			get { return (bool)GetValue(IsNavigatingProperty); }
			set { SetValue(IsNavigatingProperty, value); }
		}
		public bool ShowInternalNavigation
		{
			get { return (bool)GetValue(ShowInternalNavigationProperty); }
			set { SetValue(ShowInternalNavigationProperty, value); }
		}
		public bool ShowRewardsNavigation
		{
			get { return (bool)GetValue(ShowRewardsNavigationProperty); }
			set { SetValue(ShowRewardsNavigationProperty, value); }
		}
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

		
		#endregion

		#region IWebBrowser Members
		public WebBrowserCtrlFactory.WebBrowserType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public event EventHandler BrowserClosing;

		/// <summary>
		/// Always returns a fixed value, and the setter ignores its input; Owner works the same
		/// way.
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

		public event EventHandler TitleChanged;

		public event NewWindowEventHandler NewWindow;

		public void CloseBrowser()
		{
			// Listeners hear BrowserClosing before the inner browser is shut, and even when it was
			// never opened.
			if (this.BrowserClosing != null)
				this.BrowserClosing.Invoke(this, new EventArgs());

			// Because of the flag, a second call skips the inner browser, and clearing the flag
			// lets OpenBrowser open it again.
			if (this.eventsInizialized)
			{
				this.webBrowser.CloseBrowser();
				this.eventsInizialized = false;
			}
		}

		public void Navigate(Uri uri)
		{
			Navigate(uri, null, String.Empty);
		}
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public void Navigate(Uri uri, object uiTarget, string windowName)
		{
			// Calls from other threads are queued on the dispatcher, and this method returns
			// before any navigation starts.
			if (!Dispatcher.CheckAccess())
			{
				DispatcherHelper.BeginInvoke(this.Dispatcher,
					new TORRILOR.Util.Action(delegate()
					{
						this.Navigate(uri);
					}));
				return;
			}
			// Before load the call is dropped and Source stays unchanged, so the address is not
			// kept. uiTarget and windowName are not read on this path.
			if (!this.IsLoaded)
				return;

			this.Source = uri;
		}

		public IWebBrowser Navigate(WebLink link)
		{
			return Navigate(link, null);
		}

		public IWebBrowser Navigate(WebLink link, object uiTarget)
		{
			// Besides the assertion, a null link is answered by returning this without navigating.
			DebugUtil.AssertNotNull(link);

			if (null == link)
				return this;
			// Returns this at once, and the queued call repeats these checks on the UI thread.
			if (!this.Dispatcher.CheckAccess())
			{
				DispatcherHelper.BeginInvoke(this.Dispatcher,
					new TORRILOR.Util.Action(delegate()
					{
						this.Navigate(link);
					}));
				return this;
			}

			if (!this.IsLoaded)
				return this;

			// The link's display flags are set before Source because assigning Source starts
			// navigation synchronously through OnSourceChanged.
			this.ShowInternalNavigation = link.ShowInternalNavigation;
			this.ShowRewardsNavigation = link.ShowRewardsNavigation;
			this.ShowStatusBar = link.ShowStatusBar;

			this.Source = link.ResolvedUri;
			return this;
		}

		public void PostNavigate(Uri uri, object target)
		{
			// Only records the address and target in fields; no navigation starts here.
			this.m_NewSource = uri;
			this.m_NewTarget = target;
		}

		public void Refresh()
		{
			Uri lastSource = this.Source;
			// about:blank differs from the current address, so the change callback fires and the
			// inner browser navigates to it; if Source is already about:blank, nothing happens.
			// The previous address is then stored with PostNavigate.
			this.Source = new Uri("about:blank");
			this.PostNavigate(lastSource, null);
		}
		public void Reload()
		{
			Uri lastSource = this.Source;
			// Closes and reopens the inner browser, which also raises BrowserClosing; OpenBrowser
			// navigates to the current Source before about:blank is assigned.
			CloseBrowser();
			OpenBrowser();
			this.Source = new Uri("about:blank");
			this.PostNavigate(lastSource, null);
		}
		#endregion

		#region Event Handling
		private void BrowserCtrl_Loaded(object sender, RoutedEventArgs e)
		{
			DependencyPropertyDescriptor visibilityDescriptor = DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(FrameworkElement));
			visibilityDescriptor.RemoveValueChanged(this, this.visibilityChanged);
			visibilityDescriptor.AddValueChanged(this, this.visibilityChanged);
			// Applied once here, since the handler fires only on later changes.
			this.WebBrowserContainer.Visibility = this.Visibility;
			if (this.Type == WebBrowserCtrlFactory.WebBrowserType.Default)
				this.Type = WebBrowserCtrlFactory.WebBrowserType.WpfNative;
			this.webBrowser = WebBrowserCtrlFactory.Create(this.Type);
			webBrowser.TitleChanged += webBrowser_TitleChanged;
			webBrowser.IsNavigatingChanged += webBrowser_IsNavigatingChanged;
			webBrowser.NewWindow += webBrowser_NewWindow;
			webBrowser.BrowserClosing += webBrowser_BrowserClosing;
			this.WebBrowserContainer.Content = webBrowser;
			// Opens the inner browser and navigates to Source if an address was set before
			// loading.
			OpenBrowser();
		}

		private void webBrowser_BrowserClosing(object sender, EventArgs e)
		{
			// Re-raised with this control as sender.
			if (this.BrowserClosing != null)
				this.BrowserClosing.Invoke(this, new EventArgs());
		}
		private void webBrowser_IsNavigatingChanged(object sender, EventArgs e)
		{
			IsNavigating = this.webBrowser.IsNavigating;
		}

		private void webBrowser_TitleChanged(object sender, EventArgs e)
		{
			this.Title = this.webBrowser.Title;
		}

		private void webBrowser_NewWindow(object sender, NewWindowEventArgs e)
		{
			if (NewWindow != null)
				NewWindow(this, e);
		}

		/// <summary>
		/// Detaches the title, navigation and new-window handlers, closes the inner browser and
		/// clears the flag, so the next Loaded opens the new instance again.
		/// </summary>
		private void BrowserCtrl_Unloaded(object sender, RoutedEventArgs e)
		{
            webBrowser.TitleChanged -= webBrowser_TitleChanged;
            webBrowser.IsNavigatingChanged -= webBrowser_IsNavigatingChanged;
			webBrowser.NewWindow -= webBrowser_NewWindow;
			this.webBrowser.CloseBrowser();
			this.eventsInizialized = false;
			DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(FrameworkElement)).RemoveValueChanged(this, this.visibilityChanged);
		}
		#endregion

		#region Utility
		private void InternalNavigate(Uri uri)
		{
			DebugUtil.AssertNotNull(uri);
			// Passing false only makes sure the inner browser is open; passing true would call
			// back into this method.
			this.OpenBrowser(false);
			// A null address still leaves the inner browser open but starts no navigation.
			if (uri == null)
				return;
			try
			{
				// Set before the call so IsNavigating is true while it runs. On an exception it is
				// reset and the error logged; otherwise later values come from the inner browser's
				// IsNavigatingChanged.
				this.IsNavigating = true;
				this.webBrowser.Navigate(uri);
			}
			catch (Exception ex)
			{
				this.IsNavigating = false;
				m_LogChannel.Error(ex);
			}
		}
		
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "It's okay for YouTube to fail")]
		private void OpenBrowser()
		{
			OpenBrowser(true);
		}
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "It's okay for YouTube to fail")]
		private void OpenBrowser(bool navigate)
		{
			// This flag ensures the inner browser's OpenBrowser runs once until it is closed. It also decides whether
			// CloseBrowser reaches the inner browser.
			if (!eventsInizialized)
			{
				this.webBrowser.OpenBrowser();
				eventsInizialized = true;
			}
			// Navigates only when asked to and when Source is set. InternalNavigate calls back
			// here with false, so this step does not repeat.
			if (navigate)
				if (this.Source != null)
					InternalNavigate(this.Source);
		}


		#endregion
	}
}
