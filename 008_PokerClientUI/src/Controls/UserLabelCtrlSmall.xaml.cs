/*
 * A compact note-category selector with a radio button and a clip image but no label editing.
 * Selection is shown by a black border, and deselection by a transparent one. Clicking the image
 * checks the radio button, whose Checked handler sets Selected, raises the bubbling Checked event
 * and draws the border. SetSelected lets code drive the same path. When the control loads, the
 * radio button is synced from Selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Game.Common;
using CommonUI.Controls;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Interaction logic for UserLabelCtrlSmall.xaml
    /// </summary>
    public partial class UserLabelCtrlSmall : BaseUserLabelCtrl
    {
        /// <summary>
        /// Occurs when check box or radio button is unchecked, and control is clicked.
        /// </summary>
        public static readonly RoutedEvent CheckedEvent =
            EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserLabelCtrlSmall));

        /// <summary>
        /// Set by the radio button handlers and by SetSelected.
        /// </summary>
        public static DependencyProperty SelectedProperty = DependencyProperty.Register("Selected", typeof(Boolean), typeof(UserLabelCtrlSmall));
        public static DependencyProperty NoteFlagProperty = DependencyProperty.Register("NoteFlag", typeof(NoteFlag), typeof(UserLabelCtrlSmall));
        public static DependencyProperty UnselectedSourceProperty = DependencyProperty.Register("UnselectedSource", typeof(ImageSource), typeof(UserLabelCtrlSmall));

        #region Public Methods
        public UserLabelCtrlSmall()
        {
            InitializeComponent();
            mainBorder.DataContext = this;
        }

        public ImageSource UnselectedSource
        {
            get { return (ImageSource)GetValue(UnselectedSourceProperty); }
            set { SetValue(UnselectedSourceProperty, value); }
        }

        /// <summary>
        /// This indicates whether the bottum bord line should be shown.
        /// </summary>
        public Boolean Selected
        {
            get { return (Boolean)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }

        /// <summary>
        /// The NoteFlag used for updating the label via notification.
        /// </summary>
        public NoteFlag NoteFlag
        {
            get { return (NoteFlag)GetValue(NoteFlagProperty); }
            set { SetValue(NoteFlagProperty, value); }
        }

        /// <summary>
        /// Adds a handler for the Checked attached event.
        /// </summary>
        public event RoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        #endregion

        /// <summary>
        /// An unchecked button becomes checked and runs radioBtn_Checked. The button is left alone
        /// if it is already checked or if IsChecked is null.
        /// </summary>
        private void ClipImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (radioBtn.IsChecked == false)
            {
                radioBtn.IsChecked = true;
            }

            // Focus goes to the control itself, not to the radio button.
            Focus();
        }

         private void radioBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            this.Selected = false;
            this.mainBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
        }

        private void radioBtn_Checked(object sender, RoutedEventArgs e)
        {
            // The event is raised before the border changes, so Checked handlers still see the
            // previous border brush.
            this.Selected = true;
            RoutedEventArgs rArgs = new RoutedEventArgs(CheckedEvent, this);
            this.RaiseEvent(rArgs);
            this.mainBorder.BorderBrush = new SolidColorBrush(Colors.Black);
        }

        public void SetSelected(bool sel)
        {
            this.Selected = sel;
            this.radioBtn.IsChecked = Selected;
            // Selecting keeps the radio button hidden. Deselecting leaves its visibility
            // unchanged.
            if (Selected)
            {
                radioBtn.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Selected may be assigned after the constructor, for example from markup, so the sync
        /// waits until Loaded. Setting it to true here fires radioBtn_Checked and raises Checked.
        /// </summary>
        private void userLableCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            this.radioBtn.IsChecked = Selected;
        }
    }
}
