/*
 * A labelled radio button for one player-note category (NoteFlag) whose label the user can rename
 * in place. Clicking the pen image swaps the radio button for a text box, and Return, Escape, a
 * second pen click or losing focus commits the edit through FinalizeTextChange. That method falls
 * back to the default label when the text is empty, writes Label and raises a UserLabelChanged
 * event on the shared EventSource. Every instance listens on that source and copies a new label
 * when the change comes from a control with the same NoteFlag or from a matching "...Label"
 * property change. Checking the radio button sets Selected, swaps the clip image and raises the
 * bubbling Checked event.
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
    /// Interaction logic for UserLabelCtrl.xaml
    /// </summary>
    public partial class UserLabelCtrl : BaseUserLabelCtrl
    {
        /// <summary>
        /// Text of the box when editing starts; Escape puts it back before committing, so a
        /// cancelled edit keeps the old label.
        /// </summary>
        private string m_LastText;

        public static readonly RoutedEvent CheckedEvent =
            EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserLabelCtrl));

        public static DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Brush), typeof(UserLabelCtrl));
        public static DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(String), typeof(UserLabelCtrl));
        public static DependencyProperty SelectedProperty = DependencyProperty.Register("Selected", typeof(Boolean), typeof(UserLabelCtrl));
        public static DependencyProperty NoteFlagProperty = DependencyProperty.Register("NoteFlag", typeof(NoteFlag), typeof(UserLabelCtrl));
        public static DependencyProperty UnselectedSourceProperty = DependencyProperty.Register("UnselectedSource", typeof(ImageSource), typeof(UserLabelCtrl));
        public static DependencyProperty SelectedSourceProperty = DependencyProperty.Register("SelectedSource", typeof(ImageSource), typeof(UserLabelCtrl));

        /// <summary>
        /// Indexed by (int)NoteFlag in FinalizeTextChange, so the order must follow the enum's
        /// numeric values, and a flag above 7 would throw IndexOutOfRangeException. The strings are
        /// translated once, when the type is first initialised.
        /// </summary>
        private static string[] m_DefaultPlayerNoteLabels = 
            new String[]
            {
                Translator.Translate(TranslationId.NoLabel),      //index 0 (unused)
                Translator.Translate(TranslationId.Unknown),      //NoteFlag.Unknown
                Translator.Translate(TranslationId.EasyMoney),    //NoteFlag.EasyMoney
                Translator.Translate(TranslationId.Tight),        //NoteFlag.Tight
                Translator.Translate(TranslationId.HotPlayer),    //NoteFlag.HotPlayer
                Translator.Translate(TranslationId.VeryGood),     //NoteFlag.VeryGood
                Translator.Translate(TranslationId.Good),         //NoteFlag.Good
                Translator.Translate(TranslationId.Fair),         //NoteFlag.Fair
            };


        public static string[] DefaultLabels
        {
            get { return m_DefaultPlayerNoteLabels; }
        }

        #region Public Methods
        public UserLabelCtrl()
        {
            InitializeComponent();
            mainBorder.DataContext = this;
            // Selected still has its default value at this point, so the radio button starts
            // unchecked unless SetSelected is called later.
            radioBtn.IsChecked = Selected;

            UserLabelCtrl.EventSource.UserLabelChanged += new RoutedEventHandler(UserLabelChanged);
            Loaded += (s, args) =>
            {
                // Removing before adding keeps one subscription per instance when Loaded follows
                // the constructor's subscription or fires again after Unloaded. A fresh delegate
                // can remove the earlier one because delegates compare equal by target and method.
                UserLabelCtrl.EventSource.UserLabelChanged -= new RoutedEventHandler(UserLabelChanged);
                UserLabelCtrl.EventSource.UserLabelChanged += new RoutedEventHandler(UserLabelChanged);
            };
            Unloaded += (s, args) => UserLabelCtrl.EventSource.UserLabelChanged -= new RoutedEventHandler(UserLabelChanged);
        }

        // Handles the user label changed event
        public void UserLabelChanged(object sender, RoutedEventArgs e)
        {            
            // A control's own FinalizeTextChange also reaches this handler, with itself as the
            // source, where it just reassigns the same label.
            if (e.OriginalSource is UserLabelCtrl)
            {
                UserLabelCtrl ctrl = (UserLabelCtrl)e.OriginalSource;

                if (ctrl.NoteFlag == NoteFlag)
                {
                    this.Label = ctrl.Label;
                }
            }
            else
            {
                // Any source that is neither a UserLabelCtrl nor boxed
                // DependencyPropertyChangedEventArgs makes this cast throw InvalidCastException.
                DependencyPropertyChangedEventArgs args = (DependencyPropertyChangedEventArgs)e.OriginalSource;

                // Each property name maps to one flag. For example, a change of "GoodLabel" to a
                // new string updates only controls whose NoteFlag is Good. Index 0 of the default
                // labels has no matching case.
                if (args.Property.Name == "HotPlayerLabel" && NoteFlag == NoteFlag.HotPlayer)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "VeryGoodLabel" && NoteFlag == NoteFlag.VeryGood)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "GoodLabel" && NoteFlag == NoteFlag.Good)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "FairLabel" && NoteFlag == NoteFlag.Fair)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "TightLabel" && NoteFlag == NoteFlag.Tight)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "EasyMoneyLabel" && NoteFlag == NoteFlag.EasyMoney)
                {
                    Label = (String)args.NewValue;
                }

                if (args.Property.Name == "UnknownLabel" && NoteFlag == NoteFlag.Unknown)
                {
                    Label = (String)args.NewValue;
                }
            }
        }

        public ImageSource UnselectedSource
        {
            get { return (ImageSource)GetValue(UnselectedSourceProperty); }
            set { SetValue(UnselectedSourceProperty, value); }
        }

        public ImageSource SelectedSource
        {
            get { return (ImageSource)GetValue(SelectedSourceProperty); }
            set { SetValue(SelectedSourceProperty, value); }
        }

        /// <summary>
        /// The color of the line on the left, and the color of bold line on
        /// the bottom.
        /// </summary>
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// The user label.
        /// </summary>
        public String Label
        {
            get { return (String)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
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

        #region TextBox management
        /// <summary>
        /// The first click opens the editor seeded with the current Label. A click while the box is
        /// visible commits instead.
        /// </summary>
        private void PenImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (textBox.Visibility != Visibility.Visible)
            {
                this.radioBtn.Visibility = Visibility.Hidden;
                this.textBox.Text = Label;
                this.m_LastText = this.textBox.Text;
                this.textBox.Visibility = Visibility.Visible;
                this.textBox.Focus();
                this.textBox.SelectAll(); //Could be annoying dure to the mouse selecting text
            }
            else
            {
                FinalizeTextChange();
            }
        }

        /// <summary>
        /// Checking the radio button runs radioBtn_Checked. A button that is already checked, or
        /// whose IsChecked is null, is left as it is.
        /// </summary>
        private void ClipImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (radioBtn.IsChecked == false)
            {
                radioBtn.IsChecked = true;
            }

            // When the text box is being edited, moving focus away from it commits the edit
            // through textBox_LostFocus.
            radioBtn.Focus();
        }

        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FinalizeTextChange();
        }

        /// <summary>
        /// Return commits the typed text. Escape works only on an editable box and still goes
        /// through FinalizeTextChange, so the change event is raised even though the old text is
        /// restored.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                FinalizeTextChange();
            }
            else if (e.Key == Key.Escape && textBox.IsReadOnly == false)
            {
                textBox.Text = m_LastText;
                FinalizeTextChange();
            }
        }

        /// <summary>
        /// Every commit path ends here, including LostFocus, so it can run without any change to
        /// the text, and each run raises the change event.
        /// </summary>
        private void FinalizeTextChange()
        {
            this.radioBtn.Visibility = Visibility.Visible;

            if (String.IsNullOrEmpty(textBox.Text))
            {
                // For example, a blank label on a Tight control becomes DefaultLabels[3].
                textBox.Text = DefaultLabels[(int)this.NoteFlag];
            }

            this.Label = textBox.Text;
            this.textBox.Visibility = Visibility.Hidden;

            //Notifiy other controls of the user label change
            RoutedEventArgs e = new RoutedEventArgs(EventHost.UserLabelChangedEvent, this);
            // The event is sourced from this control, so listeners take the UserLabelCtrl branch
            // of UserLabelChanged and compare NoteFlag.
            EventSource.RaiseEvent(e);
        }

        #endregion


        private void radioBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            this.Selected = false;
            this.clipImage.Source = UnselectedSource;
        }

        /// <summary>
        /// Raised with this control as source so that containers can react through the bubbling
        /// Checked event.
        /// </summary>
        private void radioBtn_Checked(object sender, RoutedEventArgs e)
        {
            this.Selected = true;
            this.clipImage.Source = SelectedSource;

            RoutedEventArgs rArgs = new RoutedEventArgs(CheckedEvent, this);
            this.RaiseEvent(rArgs);
        }

        /// <summary>
        /// Setting IsChecked fires radioBtn_Checked or radioBtn_Unchecked only when the value
        /// actually changes, so the Checked event follows from that.
        /// </summary>
        public void SetSelected(bool sel)
        {
            this.Selected = sel;
            radioBtn.IsChecked = Selected;
        }

        private void userLableCtrl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
