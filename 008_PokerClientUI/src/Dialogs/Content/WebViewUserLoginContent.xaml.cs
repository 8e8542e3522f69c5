/*
 * Hosts a web-page login in a browser control sized to 800×600 plus the frame around it, and
 * points it at the skin's WebViewLogin address. Browser state reaches this control through
 * bindings: IsNavigating, ShowStatusBar and the page title. The page title becomes WindowSubTitle
 * and is combined with WindowTitle for the dialog Title. Pop-up windows from the page go to the
 * DisplayWebLink command as external links, and the browser closing itself cancels the dialog.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Lobby;
using TORRILOR.Web;
using CommonUI.Dialogs;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using System.Windows.Controls;
using CommonUI.Controls.WebBrowsers;
using TORRILOR.Service;
using CommonUI.Controls;


namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for WebViewUserLoginContent.xaml
    /// </summary>
    public partial class WebViewUserLoginContent : UserLoginContent
    {

     
      /// <summary>
      /// Pixel allowances that SetBrowseContentSize adds around the browser area.
      /// </summary>
      public const double BORDER_THICKNESS = 8;
      public const double HEIGHT_HEADER = 24;
      public const double HEIGHT_STATUSBAR = 18;
      public const double HEIGHT_INTERNAL_NAVIGATION = 39;

      public WebViewUserLoginContent()
      {
         InitializeComponent();

         double width = 800;
         double height = 600;


         // This runs before the ShowStatusBar binding is set, so the status bar height here comes
         // from the property's default of false.
         SetBrowseContentSize(width, height);

        
         ctrlBrowser.BrowserClosing += BrowserOnBrowserClosing;
         ctrlBrowser.TitleChanged += ctrlBrowser_TitleChanged;
         ctrlBrowser.NewWindow += ctrlBrowser_NewWindow;

         SetBinding(IsNavigatingProperty, new Binding("IsNavigating") { Source = ctrlBrowser });
         SetBinding(ShowStatusBarProperty, new Binding("ShowStatusBar") { Source = ctrlBrowser });
         SetBinding(WindowSubTitleProperty, new Binding("Title") { Source = ctrlBrowser });

         Binding urlBinding = new Binding("WindowTitle") { Source = this };
         Binding port3Binding = new Binding("WindowSubTitle") { Source = this };
         // WindowTitle and WindowSubTitle are passed to the converter with the format parameter
         // "{0} - {1}".
         MultiBinding multi = new MultiBinding() { ConverterParameter = "{0} - {1}", Converter = ValueConverters.MultiStringFormatConverter };
         multi.Bindings.Add(urlBinding);
         multi.Bindings.Add(port3Binding);

        
         SetBinding(TitleProperty, multi);
         IsReused = false;
         // Reset starts loading the login page during construction.
         Reset();
      }

     
      public string WindowTitle
      {
          get
          {
              return (string)GetValue(WindowTitleProperty);
          }

          set
          {
              SetValue(WindowTitleProperty, value);
          }
      }

      public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(WebViewUserLoginContent),
                                                                          new FrameworkPropertyMetadata(null));

      public string WindowSubTitle
      {
          get
          {
              return (string)GetValue(WindowSubTitleProperty);
          }

          set
          {
              SetValue(WindowSubTitleProperty, value);
          }
      }

      public bool IsNavigating
      {
          get { return (bool)GetValue(IsNavigatingProperty); }
          set { SetValue(IsNavigatingProperty, value); }
      }

      public bool ShowStatusBar
      {
          get { return (bool)GetValue(ShowStatusBarProperty); }
          set { SetValue(ShowStatusBarProperty, value); }
      }


      public static readonly DependencyProperty WindowSubTitleProperty = DependencyProperty.Register("WindowSubTitle", typeof(string), typeof(WebViewUserLoginContent),
                                                                          new FrameworkPropertyMetadata(null));

      public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register("IsNavigating", typeof(bool), typeof(WebViewUserLoginContent), new FrameworkPropertyMetadata(false));
      public static readonly DependencyProperty ShowStatusBarProperty = DependencyProperty.Register("ShowStatusBar", typeof(bool), typeof(WebViewUserLoginContent), new FrameworkPropertyMetadata(false));

      public bool IsReused { get; set; }



      private void BrowserOnBrowserClosing(object sender, EventArgs e)
      {
         // Unsubscribing first stops a repeated closing event from queueing a second Close, and
         // the Close is posted to the dispatcher instead of running inside the browser's event.
         ctrlBrowser.BrowserClosing -= BrowserOnBrowserClosing;
         DispatcherHelper.BeginInvoke(Dispatcher, new TORRILOR.Util.Action(() => { this.Close(PDialogResult.Cancel); }));
      }

      void ctrlBrowser_TitleChanged(object sender, EventArgs e)
      {
          WindowSubTitle = ctrlBrowser.Title;
          // Invalidating Title makes the multibinding re-evaluate with the new subtitle.
          this.InvalidateProperty(TitleProperty);
      }

      void ctrlBrowser_NewWindow(object sender, NewWindowEventArgs e)
      {
          // Pages asking for a new window get an external-browser link with the requested size,
          // name and resizability, not a window inside this dialog.
          WebLink link = new WebLink
                         {
                             Uri = e.NewUri,
                             Width = e.Width,
                             Height = e.Height,
                             WindowName = e.WindowName,
                             AllowResize = e.CanResize,
                             ShowInternalNavigation = false,
                             ExternalBrowser = true,
                         };

          PokerApplicationCommands.DisplayWebLink.Execute( link, this );
      }

      public void SetBrowseContentSize(double width, double height)
      {
         // Worked example with the defaults: 800×600 gains 8 on each axis for the border and 24 in
         // height for the header, giving a minimum of 808×632.
         double addtlWidth = 0;
         double addtlHeight = 0;
         {

            addtlWidth += BORDER_THICKNESS;
            addtlHeight += BORDER_THICKNESS;

         }
          addtlHeight += HEIGHT_HEADER + ( ShowStatusBar ? HEIGHT_STATUSBAR : 0 );

         width += addtlWidth;
         height += addtlHeight;
         MinWidth = width;
         MinHeight = height;
         // The forced layout pass lets DesiredSize reflect the new minimums, and the larger of the
         // two sizes becomes the fixed Width and Height.
         UpdateLayout();
         Size wantedSize = this.DesiredSize;
         MinWidth = Math.Max(wantedSize.Width, width);
         MinHeight = Math.Max(wantedSize.Height, height);
         Width = MinWidth;
         Height = MinHeight;
      }

      public void Navigate(string uri)
      {
      	try
      	{
      		// A malformed string makes the Uri constructor throw; it is logged and shown as
      		// Error02006 with the exception message.
      		this.Navigate(new Uri(uri));
      	}
      	catch (Exception e)
      	{
      		Log.Error(e);
      		TORRILOR.Service.ServiceLocator.Get<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.Error02006, e.Message));
      	}
      }

      public void Navigate(Uri uri)
      {
      	try
      	{
      		// Setting Source starts the navigation, and anything it throws is reported the same
      		// way.
      		ctrlBrowser.Source = uri;
      		this.InvalidateProperty(TitleProperty);
      	}
      	catch (Exception e)
      	{
      		Log.Error(e);
      		TORRILOR.Service.ServiceLocator.Get<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.Error02006, e.Message));
      	}
      }

      public void Reset()
      {
          // Reset returns the browser to the skin's WebViewLogin page, using the resolved address
          // WebViewUtil provides.
          TORRILOR.Web.WebLink url = WebViewUtil.GetUrl(SkinUrlPropertyNames.WebViewLogin);
          Navigate(url.ResolvedUri);
      }

    }
}
