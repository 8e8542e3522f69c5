/*
 * Opens web pages in the client's own browser windows. InternalWebBrowserService chooses a window
 * in GetBrowser, reusing a remembered lobby window, a remembered popup window or an open window
 * found by name, and otherwise creating one; it then hands navigation to the BrowserWrapper around
 * that window. BrowserWrapper shows, centres, restores and focuses the window, and for links that
 * need a user security token it first has the user log in if needed and navigates only once the
 * token request completes. Closing a window raises BrowserClosing asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TORRILOR.Service;
using TORRILOR.Web;
using TORRILOR.Skinning;
using TORRILOR.Localization;
using TORRILOR.Util;

using CommonUI.Service;
using CommonUI.Windows;

using PokerClient.UI.Windows;

namespace PokerClient.Services {
	/// <summary>
	/// Default implementation of the <see cref="IWebBrowserService"/> that is used in PC.
	/// </summary>
	public class InternalWebBrowserService : BaseTORRILORService<InternalWebBrowserService>, IWebBrowserService, IInternalBrowser {
		#region Fields (4)

		/// <summary>
		/// Remembered window for reused links that show internal navigation; replaced by a new
		/// window once GetBrowser finds it closed.
		/// </summary>
		BrowserWrapper m_RefDefaultWebLobbyBrowserWindow = null;
		/// <summary>
		/// Remembered window for reused links with no window name and no internal navigation;
		/// replaced the same way once closed.
		/// </summary>
		BrowserWrapper m_RefDefaultPopupBrowserWindow = null;
		LogChannel m_LogChannel;
		/// <summary>
		/// The window that CloseBrowser closes; when null, CloseBrowser does nothing.
		/// </summary>
		System.Windows.Window m_Parent;

		#endregion // Fields

		#region Constructors (1)

		public InternalWebBrowserService(System.Windows.Window parent)
			: base(true) {
			m_Parent = parent;
            m_LogChannel = TORRILOR.Util.Log.FindOrCreate("Browser");
		}

		#endregion // Constructors

		#region Methods (7)

		// Public Methods (5) 

		public virtual IWebBrowser CreateNew(TranslatedText title) {
			// Passing reuse as false means every call makes a new window named "w_" that neither
			// field remembers.
			return GetBrowser(false, false, title.ToString(), string.Empty);
		}

		public void Navigate(Uri uri) {
			Navigate(uri, null, string.Empty);
		}


		public void Navigate(Uri uri, object uiTarget, string windowName) {
			// With reuse true and navigation hidden, an empty window name picks the shared popup
			// window, while a non-empty one looks for an open window named w_ plus that name.
			var browser = GetBrowser(true, false, Skin.Current.ApplicationTitle, windowName);
			// The wrapper ignores uiTarget and windowName here; they only matter for choosing the
			// window above.
			browser.Navigate(uri, uiTarget, windowName);
		}


		public IWebBrowser Navigate(WebLink link) {
			return Navigate(link, null);
		}

		public IWebBrowser Navigate(WebLink link, object uiTarget) {
			// ShowInternalNavigation wins: when true the lobby window is used whatever window name
			// the link carries.
			var browser = GetBrowser(true, link.ShowInternalNavigation, Skin.Current.ApplicationTitle, link.WindowName);
			return browser.Navigate(link, uiTarget);
		}

		// Internal Methods (1) 

		internal BrowserWrapper GetBrowser(bool reuse, bool showNavigation, string title, string windowName) {
			// Example: reuse true, navigation hidden, windowName "News" looks for an active
			// BrowserWindow named "w_news" ignoring case; if none exists a new window named
			// "w_News" is made and found by name on later calls while it stays active.
			BrowserWrapper browser = null;
			if(reuse) {
				if(showNavigation) {
					if(m_RefDefaultWebLobbyBrowserWindow != null) {
						browser = m_RefDefaultWebLobbyBrowserWindow;
						if(browser != null) {
							// A closed window cannot be shown again, so it is dropped and a new
							// one is created below.
							if(browser.Window.IsClosed) {
								browser = null;
							} else if(browser.Window != null) {
								// IsReused later tells InternalNavigate to keep the current resize
								// mode when the link does not allow resizing.
								browser.Window.IsReused = true;
							}
						}
					}
				} else if(!string.IsNullOrEmpty(windowName)) {
					// Both sides are lowercased with the w_ prefix added, matching how new windows
					// are named below.
					List<BaseWindow> currentWindows = TORRILOR.Service.ServiceLocator.Get<CommonUI.Service.WindowLayoutService>().ActiveWindows.Where(w => w is BrowserWindow && (w as BrowserWindow).Name.ToLower() == "w_" + windowName.ToLower()).ToList();
					if(null != currentWindows && currentWindows.Count >= 1) {
						(currentWindows.First() as BrowserWindow).IsReused = true;
						// Only the first match is used, and a new wrapper is built around it on
						// each call.
						browser = new BrowserWrapper(currentWindows.First() as BrowserWindow);
					}
				} else {
					if(m_RefDefaultPopupBrowserWindow != null) {
						browser = m_RefDefaultPopupBrowserWindow;
						if(browser != null) {
							if(browser.Window.IsClosed) {
								browser = null;
							} else if(browser.Window != null) {
								browser.Window.IsReused = true;
							}
						}
					}
				}
			}
			// Reached when reuse is false, nothing reusable was found, or the remembered window
			// had closed.
			if(browser == null) {
				var newWindow = new BrowserWindow(title) { Name = "w_" + windowName };
				// Lets the service raise its BrowserClosing when any window it created starts
				// closing.
				newWindow.Closing += OnBrowserClosing;
				browser = new BrowserWrapper(newWindow);
				// Named and non-reused windows are not stored in a field; named ones are found
				// later through the active window list.
				if(reuse) {
					if(showNavigation) {
						m_RefDefaultWebLobbyBrowserWindow = browser;
					} else if(string.IsNullOrEmpty(windowName)) {
						m_RefDefaultPopupBrowserWindow = browser;
					}
				}
			}
			DebugUtil.AssertNotNull(browser);
			return browser;
		}

		// Private Methods (1) 

		void OnBrowserClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Forwards the window's Closing with the window as sender; the cancel arguments are
			// not passed on.
			BrowserClosing.RaiseAsync(sender, EventArgs.Empty);
		}

		#endregion // Methods

		#region IInternalBrowser Members

		public event EventHandler BrowserClosing = null;

		/// <summary>
		/// Closes the parent window given to the constructor, not a browser window.
		/// </summary>
		public void CloseBrowser() {
			if(m_Parent != null) {
				m_Parent.Close();
			}
		}

		#endregion
	}

	/// <summary>
	/// Wrapper that inherits IWebBrowser provides in decoupled window for browser navigation for PC.
	/// </summary>
	public class BrowserWrapper : IInternalBrowser {
		#region IInternalBrowser Members

		public event EventHandler BrowserClosing = null;

		void OnBrowserClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			BrowserClosing.RaiseAsync(sender, EventArgs.Empty);
		}


		#endregion

		#region IInternalBrowser Members

		BrowserWindow m_Window;

		/// <summary>
		/// Subscribes to the window's Closing here; CloseBrowser removes this subscription.
		/// </summary>
		public BrowserWrapper(BrowserWindow wnd) {
			m_Window = wnd;
			m_Window.Closing += OnBrowserClosing;
		}

		public BrowserWindow Window {
			get { return m_Window; }
		}
		#endregion

		#region IWebBrowser Members

		/// <summary>
		/// Close is skipped when the window is already closing or closed, but the Closing handler
		/// is detached either way.
		/// </summary>
		public void CloseBrowser() {
			if(m_Window != null) {
				if(!m_Window.IsClosingOrClosed) {
					m_Window.Close();
				}
				m_Window.Closing -= OnBrowserClosing;
			}
		}

		public void Navigate(Uri uri) {
			Navigate(uri, null, string.Empty); 
		}

		public void Navigate(Uri uri, object uiTarget, string windowName) {
			BrowserWindow browser = m_Window;
			browser.Navigate(uri);
			// WPF applies the startup location only on a window's first Show, so an already shown
			// reused window keeps its position.
			browser.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			browser.Show();
			// Restoring from minimized and focusing are queued at Background priority, after the
			// Show call has been handled.
			CommonUI.Util.DispatcherHelper.BeginInvoke(browser.Dispatcher, (TORRILOR.Util.Action)(() => {
				if(browser.WindowState == System.Windows.WindowState.Minimized) {
					browser.WindowState = System.Windows.WindowState.Normal;
				}
				browser.Focus();

			}), System.Windows.Threading.DispatcherPriority.Background);
		}

		public IWebBrowser Navigate(WebLink link) {
			return Navigate(link, null);
		}

		public IWebBrowser Navigate(WebLink link, object uiTarget) {
			// Token links need a logged-in user; if there is none, the login dialog opens and
			// navigation is retried from its close action only when login succeeded.
			if(link.AddUserSecurityToken) {
				var lobby = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Lobby.GameLobby>();
				if(!lobby.IsLoggedIn) {
					TORRILOR.Service.ServiceLocator.Get<TORRILOR.View.IDefaultDialogServices>().
					ShowDialog<PokerClient.UI.Dialogs.Content.UserLoginContent>(TORRILOR.View.PDialogModalMode.DimmedBackground).
					AddCloseAction(delegate() {
						if(lobby.IsLoggedIn) {
							Navigate(link, uiTarget);
						}
					});
					// Returns at once; any navigation happens later when the dialog closes.
					return this;
				}
				// Link and target travel on the request's Tag2 and Tag3 so
				// OnGenerateTokenCompleted can recover them; a request that is not a LobbyRequest
				// carries neither.
				var request = lobby.GenerateUserSecurityToken(link.UserSecurityTokenCategory);
				var lbbyrequest = request as TORRILOR.Lobby.Controllers.LobbyRequest;
				if(null != lbbyrequest) {
					lbbyrequest.Tag2 = link;
					lbbyrequest.Tag3 = uiTarget;
				}
				// Completion is delivered to OnGenerateTokenCompleted with the request as state.
				request.Completed.RaiseAsync(new System.Threading.SendOrPostCallback(OnGenerateTokenCompleted), request);
			} else {
				InternalNavigate(link, uiTarget);
			}
			return this;
		}

		private void InternalNavigate(WebLink link, object uiTarget) {
			var browser = m_Window;
			browser.Navigate(link.ResolvedUri);
			browser.ShowInternalNavigation = link.ShowInternalNavigation;
			browser.ShowStatusBar = link.ShowStatusBar;
			browser.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			browser.ShowCloseButton = link.ShowCloseButton;
			// A resizable link always enables resizing; a non-resizable one locks the size only on
			// a new window, so a reused window keeps its mode.
			if(link.AllowResize) {
				browser.ResizeMode = System.Windows.ResizeMode.CanResize;
			} else if(!browser.IsReused) {
				browser.ResizeMode = System.Windows.ResizeMode.NoResize;
			}
			browser.SetBrowseContentSize(link.Width, link.Height);
			// Nothing is shown if the window began closing meanwhile, though the navigation and
			// settings above were already applied.
			if(!browser.IsClosingOrClosed) {
				// Centring on the owner first closes any other browser windows that owner already
				// owns, leaving only this one among them.
				if(link.ShowCenteredOnOwner && uiTarget != null && uiTarget is System.Windows.Window) {
					if(((System.Windows.Window)uiTarget).OwnedWindows.Count > 0) {
						foreach(System.Windows.Window wnd in ((System.Windows.Window)uiTarget).OwnedWindows) {
							if(wnd is BrowserWindow && wnd != browser) {
								wnd.Close();
							}
						}
					}
					browser.Owner = (System.Windows.Window)uiTarget;
					browser.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
				}
				browser.Show();
				CommonUI.Util.DispatcherHelper.BeginInvoke(browser.Dispatcher, (TORRILOR.Util.Action)(() => {
					if(browser.WindowState == System.Windows.WindowState.Minimized) {
						browser.WindowState = System.Windows.WindowState.Normal;
					}
					browser.Focus();
				}), System.Windows.Threading.DispatcherPriority.Background);
			}
		}

		/// <summary>
		/// Runs when the token request completes, reading the link and target back from Tag2 and
		/// Tag3 set in Navigate.
		/// </summary>
		[UISynchronizationRequired]
		void OnGenerateTokenCompleted(object state) {
			var lr = state as TORRILOR.Lobby.Controllers.LobbyRequest;
			if(null != lr) {
				var link = lr.Tag2 as WebLink;
				if(null != link) {
					InternalNavigate(link, lr.Tag3);
				}
			}
		}
		#endregion
	}
}
