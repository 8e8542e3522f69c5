using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;

using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;

namespace CommonUI.Service
{
    /// <summary>
    /// Base of the services that load a page of the skin in a hidden browser during the start:
    /// the page's address is a skin value; OnCompleted is raised once, when the page has loaded,
    /// failed, taken too long, or when the skin gives no address.
    /// </summary>
    public abstract class HiddenBrowserPageService<T> : BaseTORRILORService<T> where T : class
    {
        private static readonly TimeSpan s_TimeOut = TimeSpan.FromSeconds(15);
        private DispatcherTimer m_Timer;
        private bool m_bRunning;

        /// <summary>
        /// Creates the service.
        /// </summary>
        protected HiddenBrowserPageService()
            : base(true)
        {
        }

        /// <summary>Raised when the page load is over.</summary>
        public event EventHandler OnCompleted;

        /// <summary>The hidden browser the page loads in.</summary>
        public WebBrowser WebBrowser { get; set; }

        /// <summary>
        /// Loads the page at the skin value's address; without a browser or an address it only
        /// completes.
        /// </summary>
        protected void LoadPage(string skinValueName)
        {
            string address = Skin.Current == null ? null : Skin.Current.GetValue<string>(skinValueName, string.Empty);
            Uri uri;
            if (WebBrowser == null || string.IsNullOrEmpty(address) || !Uri.TryCreate(address, UriKind.Absolute, out uri))
            {
                Log.Info(GetType().Name + ": no page to load (" + skinValueName + ")");
                Dispatcher dispatcher = WebBrowser != null ? WebBrowser.Dispatcher : Dispatcher.CurrentDispatcher;
                dispatcher.BeginInvoke(new System.Action(() => RaiseCompleted(false)));
                return;
            }

            m_bRunning = true;
            WebBrowser.LoadCompleted += OnLoadCompleted;
            m_Timer = new DispatcherTimer(DispatcherPriority.Normal, WebBrowser.Dispatcher);
            m_Timer.Interval = s_TimeOut;
            m_Timer.Tick += (sender, e) => Finish(false);
            m_Timer.Start();
            try
            {
                WebBrowser.Navigate(PrepareUri(uri));
            }
            catch (Exception ex)
            {
                Log.Error(ex, GetType().Name + ": page load failed");
                Finish(false);
            }
        }

        /// <summary>
        /// Lets a service add to the address before it is loaded.
        /// </summary>
        protected virtual Uri PrepareUri(Uri uri)
        {
            return uri;
        }

        /// <summary>
        /// Called when the page has loaded, before OnCompleted.
        /// </summary>
        protected virtual void OnPageLoaded(WebBrowser browser)
        {
        }

        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            Finish(true);
        }

        private void Finish(bool loaded)
        {
            if (!m_bRunning)
            {
                return;
            }
            m_bRunning = false;
            m_Timer.Stop();
            WebBrowser.LoadCompleted -= OnLoadCompleted;
            RaiseCompleted(loaded);
        }

        private void RaiseCompleted(bool loaded)
        {
            if (loaded)
            {
                try
                {
                    OnPageLoaded(WebBrowser);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, GetType().Name + ": reading the page failed");
                }
            }
            EventHandler handler = OnCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
