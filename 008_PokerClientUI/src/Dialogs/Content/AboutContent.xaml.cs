/*
 * Builds the About dialog. The constructor fills the bound properties with the skin's title and
 * website and the entry assembly's version, and appends a system information string to a text
 * control. It also hides the website label and link when the skin has no website. The click
 * handlers open the website or release notes in an external browser, show a no-updates message,
 * open a network diagnostic dialog modally, or open the log folder through the shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Controls;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for AboutContent.xaml
    /// </summary>
    public partial class AboutContent : CommonUI.Dialogs.Content.DialogContentBase
    {
        public static readonly DependencyProperty ApplicationNameProperty =
            DependencyProperty.Register("ApplicationName", typeof (string), typeof (AboutContent));

        public static readonly DependencyProperty ClientVersionProperty =
            DependencyProperty.Register("ClientVersion", typeof (string), typeof (AboutContent));

        public static readonly DependencyProperty WebsiteProperty = DependencyProperty.Register("Website",
                                                                                                  typeof (string),
                                                                                                  typeof (AboutContent));

        /// <summary>
        /// Bindings must use the registered name "TORRILORVersion", not the field name. No CLR
        /// wrapper property exists for it here.
        /// </summary>
        public static readonly DependencyProperty TORRILORProperty = DependencyProperty.Register("TORRILORVersion",
                                                                                              typeof (string),
                                                                                              typeof (AboutContent));

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutContent"/> class.
        /// </summary>
        public AboutContent()
        {
            InitializeComponent();

            // AppendText adds this text after any content the control already holds from XAML.
            string systemInfoString = PlatformUtil.GetSystemInfoString(true);
            systemInfo.AppendText(systemInfoString);

            ApplicationName = TORRILOR.Skinning.Skin.Current.ApplicationTitle;
            ClientVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            Website = TORRILOR.Skinning.Skin.Current.Website;

            // This reads the skin directly rather than the Website property. The label and the
            // link always share one visibility, so a null or empty website collapses both and
            // neither takes any layout space.
            if (string.IsNullOrEmpty(TORRILOR.Skinning.Skin.Current.Website))
            {
                txtWebSite.Visibility = System.Windows.Visibility.Collapsed;
                txtWebSiteLink.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                txtWebSite.Visibility = System.Windows.Visibility.Visible;
                txtWebSiteLink.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string ApplicationName
        {
            get { return (string)GetValue(ApplicationNameProperty); }
            set { SetValue(ApplicationNameProperty, value); }
        }

        public string ClientVersion
        {
            get { return (string)GetValue(ClientVersionProperty); }
            set { SetValue(ClientVersionProperty, value); }
        }

        public string Website
        {
            get { return (string)GetValue(WebsiteProperty); }
            set { SetValue(WebsiteProperty, value); }
        }

        private void WebSiteHyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The link is only made visible when the website was non-empty at construction.
            WebViewUtil.OpenExternalBrowser(Website);
        } // WebSiteHyperlink_Click(..)

        private void btnCheckUpdates_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            View.GetService<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.MessageNoUpdatesAvailable));
        }

        private void btnReleaseNotes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebViewUtil.OpenExternalBrowser(SkinUrlPropertyNames.ReleaseNotes);
        }

        private void btnNetwork_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            View.GetService<IDialogServices>().ShowDialog<NetworkDiagnosticContent>(TORRILOR.View.PDialogModalMode.ModalBlurParent);
        }

        private void btnLogFiles_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute lets the shell open the directory path with its default handler
                // rather than starting it as an executable.
                var _processStart = new Process
                {
                    StartInfo =
                                            {
                                                UseShellExecute = true,
                                                FileName = FileFolderUtil.GetLogFileDirectory()
                                            }
                };
                _processStart.Start();
            }
            catch(Exception ex)
            {
                // Any failure to start the process is shown in a message box instead of escaping
                // the click handler.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
    } // class AboutContent
} // namespace PokerClient.UI.Dialogs.Content
