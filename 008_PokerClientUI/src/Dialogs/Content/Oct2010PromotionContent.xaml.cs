#pragma warning disable 1591

namespace PokerClient.UI.Dialogs.Content {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using TORRILOR.Game.Common;
    using TORRILOR.Localization;
    using TORRILOR.Metrics;
    using TORRILOR.Service;
    using TORRILOR.View;
    using CommonUI.Dialogs.Content;
    
    
    /// <summary>
    /// Oct2010PromotionContent
    /// </summary>
    public partial class Oct2010PromotionContent : DialogContentBase {
        
        public static readonly DependencyProperty ToggleTextDependencyProperty = DependencyProperty.Register("ToggleText", typeof(string), typeof(Oct2010PromotionContent));
        
        private bool m_ShowingDetails = false;
        
        /// <summary>
        /// Gets or sets the ToggleText property. 
        /// </summary>
        public string ToggleText {
            get {
                return ((string)(this.GetValue(ToggleTextDependencyProperty)));
            }
            set {
                this.SetValue(ToggleTextDependencyProperty, value);
            }
        }
        
        /// <summary>
        /// Oct2010PromotionContent Constructor
        /// </summary>
        public Oct2010PromotionContent() {
            // m_ShowingDetails starts false, so the toggle starts out offering to show details.
            ToggleText = Translator.Translate(TranslationId.ShowDetails);
            InitializeComponent();
            txtContent.AppendText(Translator.Translate(TranslationId.Mar2011DunkPromotionMessage));
            txtDetails.AppendText(Translator.Translate(TranslationId.Mar2011DunkPromotionDetailsMessage));
        }
        
        /// <summary>
        /// Every close counts one display. The hidden counter also increments when the hide option
        /// is set at the moment of closing.
        /// </summary>
        public override void Close(PDialogResult result) {
            IMetricsManager metricsManager = ServiceLocator.Get<IMetricsManager>();
            GameOptionsManager options = ServiceLocator.Get<GameOptionsManager>();
            metricsManager.Increment("Mar2011PromoTimesPopupDisplayed");
            if (options.Default.General.HideMar2011Promotion) {
                metricsManager.Increment("Mar2011PromoTimesUntilPopupHidden");
            }
            base.Close(result);
        }
        
        private void OnShowDetailsToggle(object sender, RoutedEventArgs e) {
            if (m_ShowingDetails) {
                ToggleText = Translator.Translate(TranslationId.ShowDetails);
                txtDetails.Visibility = Visibility.Collapsed;
            }
            else {
                ToggleText = Translator.Translate(TranslationId.HideDetails);
                txtDetails.Visibility = Visibility.Visible;
            }
            // The flag flips after the texts change, so each click alternates between the two
            // states.
            m_ShowingDetails = !m_ShowingDetails;
        }
        
        private void OnHideMessageCheckedChanged(object sender, RoutedEventArgs e) {
            GameOptionsManager optionsManager = ServiceLocator.Get<GameOptionsManager>();
            // The setting is written as soon as the box changes, not on close. An indeterminate
            // (null) state is stored as false.
            optionsManager.Default.General.HideMar2011Promotion = (sender as CheckBox).IsChecked.GetValueOrDefault();
        }
    }
}
