// Stand-in for the commercial EO.Wpf browser control (no registry serves it): only the members the client calls.
using System;
using System.Windows;
using System.Windows.Controls;

namespace EO.Wpf
{
    /// <summary>
    /// Hosts a WebView. The stand-in renders no page: it shows the address the view is at,
    /// and that the browser is unlicensed when no key was accepted.
    /// </summary>
    public class WebControl : ContentControl
    {
        private readonly TextBlock m_Text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8) };
        private WebView m_WebView;

        /// <summary>
        /// Initializes a new instance with a new WebView.
        /// </summary>
        public WebControl()
        {
            Content = m_Text;
            WebView = new WebView();
        }

        /// <summary>
        /// Gets or sets the view shown.
        /// </summary>
        public WebView WebView
        {
            get { return m_WebView; }
            set
            {
                if (m_WebView != null)
                {
                    m_WebView.IsLoadingChanged -= WebView_IsLoadingChanged;
                }

                m_WebView = value;
                if (m_WebView != null)
                {
                    m_WebView.IsLoadingChanged += WebView_IsLoadingChanged;
                }

                UpdateText();
            }
        }

        private void WebView_IsLoadingChanged(object sender, EventArgs e)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            var url = m_WebView == null ? string.Empty : m_WebView.Url;
            m_Text.Text = (EO.WebBrowser.Runtime.IsLicensed ? string.Empty : "EO.WebBrowser: licence not found. ") + url;
        }
    }
}
