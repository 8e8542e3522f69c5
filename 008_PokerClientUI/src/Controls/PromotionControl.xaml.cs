using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using TORRILOR.Game.Assets;
using TORRILOR.Util;
using CommonUI;
using CommonUI.Controls;
using CommonUI.Util;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Web;

namespace PokerClient.UI.Controls
{
	/// <summary>
	/// Represents a control that allows for the display of advertisements and newsletters.  Designed to display
	/// a sequence of items in a sliding window.
	/// </summary>
	public partial class PromotionControl : UserControl
	{
		/// <summary>
		/// Dependency property allowing binding of the items source collection, dynamically controlling what items are displayed.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty;
		/// <summary>
		/// Dependency property allowing binding of the promotion position property.
		/// </summary>
		public static readonly DependencyProperty PromotionPositionProperty;
		/// <summary>
		/// Stores the longest length of time, in seconds, to wait on a given panel in the slider.
		/// </summary>
		private const int FIVE_MINUTES = 300;
		/// <summary>
		/// Stores the shortest length of time, in seconds, to wait on a given panel in the slider.
		/// </summary>
		private const int FIVE_SECONDS = 5;
		/// <summary>
		/// Stores the indefinite length of time to wait on a given panel in the slider.
		/// </summary>
		private const int INDEFINITE = 100000000;
		/// <summary>
		/// Stores the current slider element.
		/// </summary>
		private AnimatingPanel m_CurrentPanel;
		/// <summary>
		/// Stores the last wait time before the user clicked a button to expand the control.  The last wait time
		/// is used when the user's mouse leaves the control.
		/// </summary>
		private int m_LastWaitTime;
		/// <summary>
		/// Stores the content control data for each notification.
		/// </summary>
		private Dictionary<TORRILOR.Model.SecondGenerationNotificationItem, NotificationControlRecord> m_Controls;

		/// <summary>
		/// Field initializers run before the constructor copies these into RichTextCtrl, so only
		/// these defaults take effect; values assigned later, including from XAML, do not reach
		/// RichTextCtrl.
		/// </summary>
		public string NormalColor = "White";
		public string EmphasisColor = "#FF2A00";
		public string HighlightColor = "#00AA00";
		public int SmallSize = 10;
		public int NormalSize = 12;
		public int BigSize = 14;
		public int HugeSize = 18;

		/// <summary>
		/// Static constructor.
		/// </summary>
		static PromotionControl()
		{
			// A static constructor runs once per AppDomain, so the class handler below covers
			// every Hyperlink in the application, not just those inside this control.
			ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(PromotionControl));
			PromotionPositionProperty = DependencyProperty.Register("PromotionPosition", typeof(PromotionPosition), typeof(PromotionControl));
			EventManager.RegisterClassHandler(typeof(System.Windows.Documents.Hyperlink), System.Windows.Documents.Hyperlink.ClickEvent, new RoutedEventHandler(LocalOnHyperlinkClick));
		}
		internal static void LocalOnHyperlinkClick(Object sender, RoutedEventArgs e)
		{
			RichTextCtrl rtc;
			// Only hyperlinks inside a RichTextCtrl that sits in a PromotionControl are taken
			// over; others keep their normal handling because Handled stays false.
			if ((rtc = (RichTextCtrl)LogicalTreeSearch.SearchForParentType(e.OriginalSource as DependencyObject, typeof(RichTextCtrl), false)) != null)
			{
				PromotionControl ctrl = VisualTreeSearch.FindByParentType(rtc, typeof(PromotionControl)) as PromotionControl;

				if (ctrl != null)
				{
					ctrl.ProcessLinkRequest(((System.Windows.Documents.Hyperlink)e.OriginalSource).NavigateUri);
					e.Handled = true;
				}
			}
		}


		/// <summary>
		/// Occurs when the promotion control has been clicked.
		/// </summary>
		public event EventHandler<PromotionClickedEventArgs> PromotionClicked;

		/// <summary>
		/// Initializes a new instance of PromotionControl.
		/// </summary>
		public PromotionControl()
		{
			// These RichTextCtrl settings are static, so every PromotionControl writes the same
			// values for all rich text controls.
			RichTextCtrl.EmphasisColor = EmphasisColor;
			RichTextCtrl.HighlightColor = HighlightColor;
			RichTextCtrl.SmallSize = SmallSize;
			RichTextCtrl.NormalSize = NormalSize;
			RichTextCtrl.BigSize = BigSize;
			RichTextCtrl.HugeSize = HugeSize;

			InitializeComponent();
			
			m_Controls = new Dictionary<TORRILOR.Model.SecondGenerationNotificationItem, NotificationControlRecord>();
			// The command binding is added on the first Loaded; the handler removes itself, so
			// reloading the control, which raises Loaded again, does not add a second binding.
			Loaded += PromotionControl_Loaded;
		}



		/// <summary>
		/// Called when the promotion control has finished loading.
		/// </summary>
		/// <param name="sender">Object sending the event, which is the promotion control.</param>
		/// <param name="e">Event arguments.</param>
		private void PromotionControl_Loaded(Object sender, RoutedEventArgs e)
		{
			// Unsubscribe from the loaded event.
			Loaded -= PromotionControl_Loaded;

			// Build and install the command handler for handling command from the internal rich text controls.
			CommandBinding cb = new CommandBinding(RichTextCtrl.HyperlinkClickCmd, OnRichTextHyperlinkCommand);
			
			// Add the command binding.
			CommandBindings.Add(cb);
		}

		/// <summary>
		/// Gets or sets the items source bound to this control.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)GetValue(ItemsSourceProperty);
			}
			set
			{
				SetValue(ItemsSourceProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the promotion position property, which controls filtering of information.
		/// </summary>
		public PromotionPosition PromotionPosition
		{
			get
			{
				return (PromotionPosition)GetValue(PromotionPositionProperty);
			}
			set
			{
				SetValue(PromotionPositionProperty, value);
			}
		}


		/// <summary>
		/// Called when a request to process a link has been received.
		/// </summary>
		/// <param name="sender">Object sending the event, which is this control.</param>
		/// <param name="e">Event arguments.</param>
		private void OnRichTextHyperlinkCommand(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.OriginalSource is Hyperlink)
			{
				// Expects a string parameter; a relative or malformed string makes new Uri throw
				// UriFormatException.
				ProcessLinkRequest(new Uri((string) e.Parameter));
				e.Handled = true;
			}
		}

		/// <summary>
		/// Called when the current item in the slider control is about to change.
		/// </summary>
		/// <param name="sender">Object sending the event, which is the animating panel.</param>
		/// <param name="e">Event arguments.</param>
		private void AnimatingPanel_CurrentItemChanging(object sender, CurrentItemChangedEventArgs e)
		{
			// See if current item is a framework element.  If if isn't, cancel the display regardless of the type.
			FrameworkElement element = e.CurrentItem as FrameworkElement;
			// Items that are not FrameworkElements are let through; only news and banner data
			// contexts are filtered.
			if (element == null)
			{
				return;
			}
			
			// Cast data context to a news item and see if its not null.
			NewsItem news = element.DataContext as NewsItem;
			// News shows only in the News position and only when its Language equals the current
			// two-letter language code.
			if (news != null)
			{
				// Cancel if the promotion position isn't the news spot or the language isn't available.
				if (PromotionPosition != PromotionPosition.News ||
					news.Language != ServiceLocator.Get<LocalizationManager>().TwoLetterLanguageCode)
				{
					e.Cancel = true;
				}
				return;
			}

			// Banner rules are checked independently and any failing one cancels. A MainLobby
			// banner needs Image2ResourceId, a TournamentLobby or GameWindow banner needs
			// Image1ResourceId, and every banner must match the current language.
			BannerItem banner = element.DataContext as BannerItem;
			if (banner != null)
			{
				// Cancel if promotion position is news.
				if (PromotionPosition == PromotionPosition.News)
				{
					e.Cancel = true;
				}
				// If its the main lobby, cancel banners without an expanded graphic.
				if (PromotionPosition == PromotionPosition.MainLobby && string.IsNullOrEmpty(banner.Image2ResourceId))
				{
					e.Cancel = true;
				}
				// If its the tournament lobby or the game window, cancel banners without a non-expanded graphic.
				if (PromotionPosition == PromotionPosition.TournamentLobby || PromotionPosition == PromotionPosition.GameWindow)
				{
					if (string.IsNullOrEmpty(banner.Image1ResourceId))
					{
						e.Cancel = true;
					}
				}
				if (banner.Language != ServiceLocator.Get<LocalizationManager>().TwoLetterLanguageCode)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Called when the current item in the slider control has changed.
		/// </summary>
		/// <param name="sender">Object sending the event, which is the animating panel.</param>
		/// <param name="e">Event arguments.</param>
		private void AnimatingPanel_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
			// Store sender as the current animating panel.
			m_CurrentPanel = sender as AnimatingPanel;
			DebugUtil.AssertNotNull(m_CurrentPanel);
			if (m_CurrentPanel == null)
			{
				return;
			}
			
			// Bind some information based upon the promotion data.
			FrameworkElement element = e.CurrentItem as FrameworkElement;
			DebugUtil.AssertNotNull(element);
			if (element == null)
			{
				return;
			}

			// Get the current notification item and assign stuff.
			SecondGenerationNotificationItem notification = element.DataContext as SecondGenerationNotificationItem;
			// A data context that is not a notification leaves the cursor and the WaitTime
			// unchanged. Otherwise WaitTime is clamped to 5..300 seconds: 2 becomes 5, 60 stays
			// 60, 900 becomes 300.
			DebugUtil.AssertNotNull(notification);
			if (notification == null)
			{
				return;
			}
			
			// If a primary link is defined and valid, turn on hand cursors.
			if (!string.IsNullOrEmpty(notification.PrimaryLink))
			{
				// The hand cursor appears only when a click can act, since
				// RaisePromotionClickedEvent ignores an empty PrimaryLink.
				element.Cursor = Cursors.Hand;
			}
			else
			{
				element.Cursor = Cursors.Arrow;
			}

			// Update time to display the promotion based upon the seconds on screen.
			m_CurrentPanel.WaitTime = Math.Max(Math.Min(notification.SecondsOnScreen, FIVE_MINUTES), FIVE_SECONDS);

			DebugUtil.AssertNotNull(e.PreviousItem as FrameworkElement);
		}

		/// <summary>
		/// Called when the mouse's left button is released.
		/// </summary>
		/// <param name="sender">Object sending the event, which is the animating panel.</param>
		/// <param name="e">Event arguments.</param>
		private void AnimatingPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			SecondGenerationNotificationItem notification = null;
			AnimatingPanel panel = sender as AnimatingPanel;
			if (panel != null)
			{
				// Uses the panel's current child rather than the element under the mouse.
				FrameworkElement element = panel.CurrentChild as FrameworkElement;
				DebugUtil.AssertNotNull(element);
				if (element == null)
				{
					return;
				}

				notification = element.DataContext as SecondGenerationNotificationItem;
				DebugUtil.AssertNotNull(notification);
			}
			else if (sender is FrameworkElement)
			{
				notification = ((FrameworkElement)sender).DataContext as SecondGenerationNotificationItem;
			}
			RaisePromotionClickedEvent(notification);
		}

		/// <summary>
		/// Called when the mouse's right button goes down.
		/// </summary>
		/// <param name="sender">Object sending the event, which is this control.</param>
		/// <param name="e">Event arguments.</param>
		private void UserControl_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Skipped while expanded so the expanded item keeps its indefinite wait.
			if (m_CurrentPanel != null && !m_IsExpanded)
			{
				m_CurrentPanel.WaitTime = 0;
			}
		}

		/// <summary>
		/// Called when the grid has loaded.
		/// </summary>
		/// <param name="sender">Object sending the event, which is the control.</param>
		/// <param name="e">Event arguments.</param>
		private void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			// Obtain the grid and make sure it exists.
			Grid grid = sender as Grid;
			DebugUtil.AssertNotNull(grid);
			if (grid == null)
			{
				return;
			}
		}

		/// <summary>
		/// Raises the promotion clicked event.
		/// </summary>
		/// <param name="notification">Notification item.</param>
		private void RaisePromotionClickedEvent(SecondGenerationNotificationItem notification)
		{
			if (notification == null)
			{
				return;
			}
			
			if (!string.IsNullOrEmpty(notification.PrimaryLink))
			{
			    EventHandler<PromotionClickedEventArgs> handler = PromotionClicked;
			    if (handler != null)
			    {
			        handler(this, new PromotionClickedEventArgs(notification));
			    }
			    // A malformed or relative PrimaryLink makes new Uri throw here.
			    ProcessLinkRequest(new Uri(notification.PrimaryLink));
			}
		}

        /// <summary>
        /// Called when the banner click button is clicked.
        /// </summary>
        /// <param name="sender">Object sending the event, which is this control.</param>
        /// <param name="e">Event arguments.</param>
        private void ExecuteBannerClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

	    /// <summary>
	    /// Processes a link request.
	    /// </summary>
	    /// <param name="uri">Uri to process.</param>
	    private void ProcessLinkRequest(Uri uri)
	    {
	        IUriInterceptor interceptor = ServiceLocator.Get<IUriInterceptor>();
	        // The registered IUriInterceptor gets first refusal. Only a NotHandled result opens
	        // the link externally, and when no interceptor is returned the link is dropped.
	        if (interceptor != null && interceptor.ProcessUri(uri, this) == UriInterceptorCommand.None)
	        {
                // Only http, https and mailto are handed to the shell; every other scheme is
                // ignored.
                if (uri == null ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeMailto))
                {
                    return;
                }
                try
                {
                    // Starting a URL opens it with the user's default handler; failures, such as a
                    // missing handler, are logged and not rethrown.
                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Navigating URL from news control.");
                }
	        }
	    }

        /// <summary>
        /// Called when the mouse has entered this control.
        /// </summary>
        /// <param name="sender">
        /// Object sending the event, which is the user control.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering saves the current wait and holds the item indefinitely. This is skipped
            // while expanded, because expanding already holds it and has saved the wait.
            if (m_CurrentPanel != null && !m_IsExpanded)
            {
                m_LastWaitTime = m_CurrentPanel.WaitTime;
                m_CurrentPanel.WaitTime = INDEFINITE;
            }
        }

        /// <summary>
        /// Called when the mouse has exited this control.
        /// </summary>
        /// <param name="sender">
        /// Object sending the event, which is the user control.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Nothing is restored until a wait has been saved. A saved INDEFINITE falls back to
            // five seconds so the rotation still resumes.
            if (m_CurrentPanel != null && m_LastWaitTime != 0 && !m_IsExpanded)
            {
                if (m_LastWaitTime != 0 && m_LastWaitTime != INDEFINITE)
                {
                    m_CurrentPanel.WaitTime = m_LastWaitTime;
                }
                else
                {
                    m_CurrentPanel.WaitTime = FIVE_SECONDS;
                }
            }
        }

        private void newsGrid_Loaded(object sender, RoutedEventArgs e)
        {
            m_NewsGrid = sender as Grid;
        }

        /// <summary>
        /// Set by newsGrid_Loaded; it must be set before the expand button is clicked.
        /// </summary>
        public Grid m_NewsGrid;
        private bool m_IsExpanded = false;
        private void expandButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a TextBlock whose Tag reads as an integer: 1 means expanded,
            // anything else collapsed. Convert.ToInt32 throws on non-numeric text. Heights 100 and
            // 200 match ExpandTagConverter and the 110 threshold in ExpandBtnVisibilityConverter.
            TextBlock t = (TextBlock) sender;
            int expanded = Convert.ToInt32(t.Tag.ToString());

            if (expanded == 1)
            {
                expanded = 0;
                m_NewsGrid.Height = 100;
                t.Text = (string)new TranslatedText(TranslationId.ExpandNews);
                // Collapsing resumes the saved wait, or five seconds if the saved wait was
                // INDEFINITE.
                if (m_CurrentPanel != null && m_LastWaitTime != 0)
                {
                    if (m_LastWaitTime != 0 && m_LastWaitTime != INDEFINITE)
                    {
                        m_CurrentPanel.WaitTime = m_LastWaitTime;
                    }
                    else
                    {
                        m_CurrentPanel.WaitTime = FIVE_SECONDS;
                    }
                }
                m_IsExpanded = false;
            }
            else
            {
                t.Text = (string)new TranslatedText(TranslationId.ContractNews);
                m_NewsGrid.Height = 200;
                expanded = 1;
                // Saving is skipped when the panel is already held, so a hover-saved value
                // survives: hover saves 30, expand leaves it, collapse restores 30.
                if (m_CurrentPanel != null && m_CurrentPanel.WaitTime != INDEFINITE)
                {
                    m_LastWaitTime = m_CurrentPanel.WaitTime;
                    m_CurrentPanel.WaitTime = INDEFINITE;
                }
                m_IsExpanded = true;
            }

            ((TextBlock) sender).Tag = expanded;
        }

	}

    /// <summary>
    /// values[0] is the news panel height and values[1] the fallback visibility. A height above 110
    /// means expanded (200 against 100), so the button stays visible for collapsing.
    /// </summary>
    public class ExpandBtnVisibilityConverter : IMultiValueConverter
    {


        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (DesignMode.IsDesignMode)
                return new SolidColorBrush(Colors.White);

            // Missing or mistyped inputs, such as DependencyProperty.UnsetValue while bindings
            // resolve, hide the button.
            if (values.Length < 2 || !(values[0] is double) || !(values[1] is Visibility))
                return Visibility.Hidden;

            double height = (double) values[0];
            Visibility visibility = (Visibility) values[1];

            //news panel height is maximum 200 if panel height greater than 110 means expanded
            if (height > 110)
                return Visibility.Visible;
            return visibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        
    }

    /// <summary>
    /// Maps a Tag of 1 to the expanded height 200 and any other value to 100; value must not be
    /// null because ToString is called on it.
    /// </summary>
    public class ExpandTagConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool halfBody = ConvertUtil.ToInt(value.ToString(), 0) == 1;
            if (halfBody)
                return 200;
            else
            {
                return 100;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class HideExpandBtnConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool halfBody = ConvertUtil.ToInt(value.ToString(), 0) == 1;
            if (halfBody)
                return 200;
            else
            {
                return 100;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

	/// <summary>
	/// Represents an arbitrary container that will hold generated content control data.
	/// </summary>
	public class NotificationControlRecord
	{
		public UIElement Control
		{
			get;
			set;
		}

		public Asset Asset
		{
			get;
			set;
		}

		public NotificationControlRecord(UIElement ctrl, Asset asset)
		{
			Control = ctrl;
			Asset = asset;
		}
	}


    /// <summary>
    /// Implements a custom data template selector for graphic promotion controls.
    /// </summary>
    public class PromotionGraphicDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Chooses a data template to use for the item and parent provided.
        /// </summary>
        /// <param name="item">Item to choose a data template for.</param>
        /// <param name="container">Parent container the item resides in.</param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate result = null;
            if (item != null && item is SecondGenerationNotificationItem)
            {
                SecondGenerationNotificationItem notif = (SecondGenerationNotificationItem)item;
                // The container must sit inside an ItemsControl that is inside a PromotionControl;
                // FindResource throws if a template key is missing.
                ItemsControl ctrl = (ItemsControl)VisualTreeSearch.FindByParentType(container, typeof(ItemsControl));
                PromotionControl promotionControl = (PromotionControl)VisualTreeSearch.FindByParentType(ctrl, typeof(PromotionControl));
                
                if (notif is NewsItem)
                {
                    result = ctrl.FindResource("NewsItemTemplate") as DataTemplate;
                }
                else if (notif is BannerItem)
                {
                    // Banners in the main lobby use the smaller template; other notification kinds
                    // get null and fall back to the default template.
                    if (promotionControl.PromotionPosition == PromotionPosition.MainLobby)
                    {
                        result = ctrl.FindResource("SmallBannerItemTemplate") as DataTemplate;
                    }
                    else
                    {
                        result = ctrl.FindResource("BannerItemTemplate") as DataTemplate;
                    }
                }
            }

            return result;
        }
    }

	/// <summary>
	/// Represents the event arguments for the promotion control being clicked.
	/// </summary>
	public class PromotionClickedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the notification item that was just clicked.
		/// </summary>
		public SecondGenerationNotificationItem Notification
		{
			get;
			private set;
		}

		/// <summary>
		/// Initializes a new instance of PromotionClickedEventArgs.
		/// </summary>
		/// <param name="notification">Notification item that was clicked.</param>
		public PromotionClickedEventArgs(SecondGenerationNotificationItem notification)
		{
			Notification = notification;
		}
	}

}
