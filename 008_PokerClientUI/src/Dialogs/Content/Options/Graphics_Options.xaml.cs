/*
 * Shows the graphics quality radio buttons and the animation checkboxes, and applies them to open
 * windows and animation categories. The GraphicsOptions object from the default options of
 * GameOptionsManager is kept in a dependency property, set in OnInitialized. WPF raises
 * OnInitialized while InitializeComponent loads the XAML, which is why the constructor can already
 * read Graphics. Clicking a quality radio stores the new user quality, shows notices, and enables
 * or disables the animation checkboxes. CommitChanges pushes the border and animation flags out to
 * the running application.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Localization;
using TORRILOR.Game.Common;
using CommonUI.Controls;
using CommonUI.Util;
using CommonUI.Windows;

namespace PokerClient.UI.Dialogs.Content.Options
{
    /// <summary>
    /// Interaction logic for Graphics_Options.xaml
    /// </summary>
    public partial class Graphics_Options : System.Windows.Controls.UserControl, IOptions
    {
        //Business Logic
        public static readonly DependencyProperty GraphicsProperty =
            DependencyProperty.Register("Graphics", typeof(GraphicsOptions), typeof(Graphics_Options));

        /// <summary>
        /// The user's stored quality wins over the application's current quality unless it is
        /// Unknown. Any value not handled in the switch leaves every radio unchecked.
        /// </summary>
        public Graphics_Options()
        {
            InitializeComponent();
            GraphicsQuality gQuality = TORRILORApplication.Current.GraphicsQuality;
            if(Graphics.UserGraphicsQuality != GraphicsQuality.Unknown)
                gQuality = Graphics.UserGraphicsQuality;

            switch (gQuality)
            {
                case GraphicsQuality.High:
                    rdQualityHigh.IsChecked = true;
                    break;
                case GraphicsQuality.Medium:
                    rdQualityMed.IsChecked = true;
                    break;
                case GraphicsQuality.Low:
                    rdQualityLow.IsChecked = true;
                    break;
            }

            UpdateSettingVisibility();
        }

        //Business Logic Properties
        public GraphicsOptions Graphics
        {
            get { return (GraphicsOptions)GetValue(GraphicsProperty); }
        }

        public GraphicsQuality RecommendedQuality
        {
            get { return TORRILORApplication.Current.RecommendedGraphicsQuality; }
        }

        //Business Logic Functions
        ////Initialization
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (DesignMode.IsDesignMode)
                return;

            ////Start Initialize Business Logic Variables
            GameOptionsManager optionMgr = ServiceLocator.Get<GameOptionsManager>();

            // Every later access to Graphics reads this object, so this assignment must happen
            // before the constructor body runs.
            this.SetValue(GraphicsProperty, optionMgr.Default.Graphics);
        }

        /// <summary>
        /// Sets the border-color flag on each CustomFrameWindow among the active windows, then
        /// turns each named animation category on or off from the stored flags.
        /// </summary>
        public void CommitChanges()
        {
            foreach (BaseWindow window in ServiceLocator.Get<CommonUI.Service.WindowLayoutService>().ActiveWindows)
            {
                if (window is CustomFrameWindow)
                    ((CustomFrameWindow)window).EnableBorderColorChange = Graphics.EnableBorderColorChange;
            }

            AnimationHelper.SetAnimationsEnabled("Card", Graphics.EnableCardAnimations);
            AnimationHelper.SetAnimationsEnabled("Chip", Graphics.EnableChipAnimations);
            AnimationHelper.SetAnimationsEnabled("GoldCard", Graphics.EnableGoldCardAnimations);
            AnimationHelper.SetAnimationsEnabled("Button", Graphics.EnableButtonAnimations);
            AnimationHelper.SetAnimationsEnabled("Other", Graphics.EnableOtherAnimations);
        }

        public bool RequiredLogin
        {
            get { return false; }
        }

        public void ShowSubTab(OptionSubTabIdentifier subTab, object state)
        {
        }

        public void Close()
        {
        }

        /// <summary>
        /// A checked radio matching the old quality is unchecked, and a checked radio that differs
        /// becomes the new quality. For example, with old Medium and High clicked, newQuality
        /// becomes High. If nothing new was picked, newQuality stays at the old value, and the
        /// matching radio is checked again below.
        /// </summary>
        private void gQuality_Click(object sender, RoutedEventArgs e)
        {
            GraphicsQuality oldQuality = Graphics.UserGraphicsQuality;
            GraphicsQuality newQuality = oldQuality;
            if (rdQualityHigh.IsChecked ?? false)
            {
                if (oldQuality == GraphicsQuality.High)
                    rdQualityHigh.IsChecked = false;
                else
                    newQuality = GraphicsQuality.High;
            }

            if (rdQualityMed.IsChecked ?? false)
            {
                if (oldQuality == GraphicsQuality.Medium)
                    rdQualityMed.IsChecked = false;
                else
                    newQuality = GraphicsQuality.Medium;
            }

            if (rdQualityLow.IsChecked ?? false)
            {
                if (oldQuality == GraphicsQuality.Low)
                    rdQualityLow.IsChecked = false;
                else
                    newQuality = GraphicsQuality.Low;
            }

            // Any value other than High or Medium, including Unknown, checks the Low radio.
            if (newQuality == GraphicsQuality.High)
                rdQualityHigh.IsChecked = true;
            else if (newQuality == GraphicsQuality.Medium)
                rdQualityMed.IsChecked = true;
            else
                rdQualityLow.IsChecked = true;

            // The notices compare against the quality the application is running with, not the
            // previously stored choice. A quality above the recommended one, compared by enum
            // value, also triggers the unsupported warning before the restart notice.
            if (newQuality != TORRILORApplication.Current.GraphicsQuality)
            {
                TORRILOR.View.IDialogServices dialogService = DialogHelper.GetParentDialogService(this);
                if (newQuality > TORRILORApplication.Current.RecommendedGraphicsQuality)
                    dialogService.ShowMessage(TranslationId.TID_Options_GraphicsQualityUnsupportedText, TranslationId.TID_Options_GraphicsQualityUnsupportedTitle);
                dialogService.ShowMessage(TranslationId.TID_Options_GraphicsChangeRestartNoticeText, TranslationId.TID_Options_GraphicsChangeRestartNoticeTitle);
            }
            Graphics.UserGraphicsQuality = newQuality;

            UpdateSettingVisibility();
        }

        /// <summary>
        /// Despite the name, this only changes IsEnabled. High enables all five checkboxes, Medium
        /// disables card and border animations, and Low disables all of them. Unknown leaves them
        /// as they were.
        /// </summary>
        private void UpdateSettingVisibility()
        {
            switch (Graphics.UserGraphicsQuality)
            {
                case GraphicsQuality.High:
                    chkCardAni.IsEnabled = true;
                    chkChipAni.IsEnabled = true;
                    chkButtonAni.IsEnabled = true;
                    chkGCAni.IsEnabled = true;
                    chkBordersAni.IsEnabled = true;
                    break;

                case GraphicsQuality.Medium:
                    chkCardAni.IsEnabled = false;
                    chkChipAni.IsEnabled = true;
                    chkButtonAni.IsEnabled = true;
                    chkGCAni.IsEnabled = true;
                    chkBordersAni.IsEnabled = false;
                    break;

                case GraphicsQuality.Low:
                    chkCardAni.IsEnabled = false;
                    chkChipAni.IsEnabled = false;
                    chkButtonAni.IsEnabled = false;
                    chkGCAni.IsEnabled = false;
                    chkBordersAni.IsEnabled = false;
                    break;
            }
        }
    }
}
