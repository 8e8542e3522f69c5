/*
 * Gives a notification a hide button whose context menu offers filters for hiding similar
 * notifications. When the template is applied, the filters registered for the data context's
 * runtime type are tested against the notification, and each applicable one becomes a menu item
 * tagged with that filter. Clicking the hide button pins its hover look and opens the menu;
 * closing the menu clears those pinned values. Choosing an item activates a copy of the filter,
 * adds it to the application's active filters, saves that list and closes the enclosing pop-up.
 */
namespace PokerNotifier.Views {
    #region Using Directives

    using PokerNotifier.Model;
    using PokerNotifier.Filters;
    using PokerNotifier.IO;

    using TORRILOR;
    using TORRILOR.Util;
    using TORRILOR.Localization;

    using CommonUI.Util;

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Media.Effects;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using System.Windows.Media.Animation;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for NotificationViewControl.xaml.
    /// </summary>
    public partial class NotificationViewControl : UserControl {

        #region Init

        public NotificationViewControl() {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Runs each time the template is applied. The handler and menu are attached only when the
        /// template holds a HideButton that is Visible, so a collapsed, hidden or missing button
        /// gets neither.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            Button b = Template.FindName("HideButton", this) as Button;
            if (b != null && b.Visibility == Visibility.Visible) {
                b.AddHandler(Button.ClickEvent, new RoutedEventHandler(HideButton_Click));

                // Filters are looked up by exact runtime type, so a subclass of Notification gets
                // no menu unless its own type is a key in PossibleFilters.
                if (DataContext != null &&
                    DataContext is Notification &&
                    ((NotifierApp)NotifierApp.Current).PossibleFilters.ContainsKey(DataContext.GetType())) {

                    IList<Filter> possibleFilters = ((NotifierApp)NotifierApp.Current).PossibleFilters[DataContext.GetType()];
                    DebugUtil.AssertNotNull(possibleFilters);
                    ContextMenu cm = new ContextMenu();
                    cm.Closed += new RoutedEventHandler(ContextMenuClosed);
                    foreach (Filter filter in possibleFilters) {
                        if (filter.IsApplicableToNotification((Notification) DataContext)) {
                            MenuItem mi = new MenuItem();
                            // The header is the translated hide-similar prefix followed by the
                            // filter's name as it applies to this notification.
                            mi.Header =  new TranslatedText(TranslationId.THETABLE_HIDE_SIMILAR_NOTIFICATIONS) + filter.GetHumanReadableName((Notification) DataContext);
                            // The tag carries the prototype filter to MenuItem_Click, which clones
                            // it rather than activating the prototype itself.
                            mi.Tag = filter;
                            mi.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(MenuItem_Click));
                            cm.Items.Add(mi);
                        }
                    }
                    VisualTreeSearch.SetAllowsTransparencyInternal(cm, false);
                    // If no filter applies, the button still receives a menu, only an empty one.
                    b.ContextMenu = cm;
                }
            }
        }

        /// <summary>
        /// Undoes the local values that HideButton_Click set on the button and its rectangle, so
        /// their template and style values take effect again. It runs whether an item was chosen or
        /// the menu was dismissed.
        /// </summary>
        private void ContextMenuClosed(object sender, RoutedEventArgs e) {
            if (sender != null && sender is ContextMenu) {
                // Reset the hide button, whether we selected somehitng from the menu
                // or clicked away.
                Button btn = Template.FindName("HideButton", this) as Button;
                if (btn != null) {
                    btn.ClearValue(OpacityProperty);

                    // Reset its child as well.
                    Rectangle rect = btn.Template.FindName("rectangle", btn) as Rectangle;
                    if (rect != null) {
                        rect.ClearValue(VisibilityProperty);
                    }
                }
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            if (sender != null && sender is MenuItem) {
                Filter filter = ((MenuItem) sender).Tag as Filter;
                if (filter != null) {
                    // The prototype in PossibleFilters stays unchanged. Each choice activates its
                    // own copy against this notification, so choosing the same item twice adds two
                    // active filters.
                    Filter clone = filter.Clone();
                    clone.Activate((Notification) DataContext);
                    ((NotifierApp)TORRILORApplication.Current).ActiveFilters.Add(clone);
                    // Saves a new list built from all active filters, including the one just
                    // added.
                    LocalPersistence.SaveActiveFilters(new List<Filter>(((NotifierApp)TORRILORApplication.Current).ActiveFilters));
                    // Called on the control's own dispatcher thread, this runs CloseParent at once
                    // with this control as sender and EventArgs.Empty.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new EventHandler(CloseParent), this, new object[] { EventArgs.Empty });
                }
            }
        }

        /// <summary>
        /// Closes the pop-up that shows this notification. A pop-up is a Popup, not a window: the
        /// element it holds as its Child has it as logical parent.
        /// </summary>
        private void CloseParent(object sender, EventArgs e) {
            // Walks up the visual tree and checks each element's logical parent, closing the first
            // Popup it finds. If no pop-up holds this control, the loop ends at the root without
            // doing anything.
            for (DependencyObject element = this; element != null; element = VisualTreeHelper.GetParent(element)) {
                Popup popup = LogicalTreeHelper.GetParent(element) as Popup;
                if (popup != null) {
                    popup.IsOpen = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Opens the context menu from an ordinary click. Nothing happens when the button has no
        /// menu, which is the case when OnApplyTemplate found the button not visible or found no
        /// filters for the type. The local values set here are cleared again in ContextMenuClosed.
        /// </summary>
        private void HideButton_Click(object sender, RoutedEventArgs e) {
            if (sender != null && sender is Button) {
                Button btn = sender as Button;
                if (btn != null && btn.ContextMenu != null) {
                    // Set this so the menu will position relative to the button.
                    if (btn.ContextMenu.PlacementTarget == null) {
                        btn.ContextMenu.PlacementTarget = btn;
                    }

                    // Set visible
                    btn.SetValue(OpacityProperty, 1.0);
                    // Change the button so its hover graphics (which are included within)
                    // don't disappear when moving to the context menu.
                    Rectangle rect = btn.Template.FindName("rectangle", btn) as Rectangle;
                    if (rect != null) {
                        rect.SetValue(VisibilityProperty, Visibility.Visible);
                    }
                    // Leave open.
                    btn.ContextMenu.IsOpen = true;
                }
            }
        }
	}
}
