/*
 * Lets the user pick language, display currency, native-currency mode, display conversion and time
 * format. The constructor resolves the currency service and selects the stored time format. The
 * Loaded handler fills the language and currency combos and collapses the currency controls when
 * skin settings or the currency list call for it. Each handler pushes the choice into the live
 * service and also into the default general options of GameOptionsManager. Currency changes and
 * turning native mode on ask for confirmation through the parent dialog service and are reverted
 * when the user declines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;
using TORRILOR;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Localization;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Game.Common;
using CommonUI.Controls;
using CommonUI.Util;

namespace PokerClient.UI.Dialogs.Content.Options
{
    /// <summary>
    /// Interaction logic for General_Options.xaml
    /// </summary>
    public partial class General_Options : System.Windows.Controls.UserControl
    {
        //Business Logic
        CurrencyConversionService m_CurrencyService;
        /// <summary>
        /// The combo index and the TimeFormat enum are cast into each other, so the item at index N
        /// stands for the TimeFormat whose value is N.
        /// </summary>
        public General_Options()
        {
            InitializeComponent();

            m_CurrencyService = ServiceLocator.Get<CurrencyConversionService>();

            TimeFormat timeFormat = ServiceLocator.Get<GameOptionsManager>().Default.General.TimeFormat;
            // When no format has been stored, the skin default is written into the options first,
            // so it becomes the stored choice, and the combo is then set from that stored value.
            if (timeFormat == TimeFormat.none)
            {
            	ServiceLocator.Get<GameOptionsManager>().Default.General.TimeFormat = Skin.Current.DefaultTimeFormat;
            	cboTimeFormat.SelectedIndex = (int) ServiceLocator.Get<GameOptionsManager>().Default.General.TimeFormat;
            }
            else
            	cboTimeFormat.SelectedIndex = (int) timeFormat;
        }

        #region Event Handlers Structure

        /// <summary>
        /// A null selection, for example while the combo is being cleared, is ignored. Confirmation
        /// is asked only when the picked currency differs from the service's current display
        /// currency.
        /// </summary>
        private void cboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CurrencyRecord record = cboCurrency.SelectedItem as CurrencyRecord;

            if (record == null)
                return;

            if (record.Currency != m_CurrencyService.DisplayCurrency)
            {
                if (DialogHelper.GetParentDialogService(this).ShowMessage(new TranslatedText(TranslationId.TID_ChangeDisplayCurrency)
                    , new TranslatedText(TranslationId.TID_Caption_ConfirmationNeeded), TORRILOR.View.PMessageBoxButton.YesNo).DialogContentResult != TORRILOR.View.PDialogResult.Yes)
                {
                    // Assigning SelectedItem here raises SelectionChanged again for the restored
                    // item. If nothing was selected before, for instance on the first selection,
                    // the first item is used as the fallback.
                    if(e.RemovedItems.Count == 0)
                        cboCurrency.SelectedItem = cboCurrency.Items[0];
                    else
                        cboCurrency.SelectedItem = e.RemovedItems[0];

                    return;
                }
            }

            //raise event base currency changed
            m_CurrencyService.DisplayCurrency = record.Currency;
            // The service gets the currency for live display and the options get it as the stored
            // preference. Both are updated only after the confirmation has passed or was not
            // needed.
            ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayCurrency = record.Currency;
        }
        /// <summary>
        /// Switches the localization manager to the chosen language code and stores it, then asks
        /// the TranslationHelper instance, when one exists, to refresh its language bindings.
        /// </summary>
        private void cboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FormatUtil.LanguageName language = cboLanguage.SelectedItem as FormatUtil.LanguageName;

            if (language == null)
                return;

            // Raise Event Language selection changed
            ServiceLocator.Get<LocalizationManager>().Language = language.LanguageCode;
            ServiceLocator.Get<GameOptionsManager>().Default.General.PreferredLanguage = language.LanguageCode;

            TranslationHelper translationHelper = TranslationHelper.Instance;
            if (translationHelper != null)
                translationHelper.RefreshLanguageBindings(); 
        }
        private void cboTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ServiceLocator.Get<GameOptionsManager>().Default.General.TimeFormat = (TimeFormat)cboTimeFormat.SelectedIndex;
        }

        /// <summary>
        /// In design mode the method exits before any service is touched.
        /// </summary>
        private void General_Options_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignMode.IsDesignMode)
                return;

            cboLanguage.ItemsSource = FormatUtil.FormatLanguages(ServiceLocator.Get<LocalizationManager>().SupportedLanguages);
            cboLanguage.SelectedValue = ServiceLocator.Get<LocalizationManager>().Language;

            // Both skin keys default to true when absent. With neither key set, the check is false
            // || true, so all currency controls are collapsed. The early return also leaves the
            // native-mode and conversion checkboxes and the service's DisplayConversion untouched.
            if (!Skin.Current.GetValue("EnableDisplayCurrencyChange", true) || Skin.Current.GetValue("ForceCurrencyNativeMode", true))
            {
                cboCurrencyLabel.Visibility = Visibility.Collapsed;
                cboCurrency.Visibility = Visibility.Collapsed;
                labelNativeMode.Visibility = Visibility.Collapsed;
                chkNativeMode.Visibility = Visibility.Collapsed;
                labelDisplayConversion.Visibility = Visibility.Collapsed;
                chkDisplayConversion.Visibility = Visibility.Collapsed;
                return;
            }

            List<CurrencyRecord> records = m_CurrencyService.SupportedCurrencies;
            // With zero or one currency the controls are collapsed as well. Unlike the skin case
            // above, the method goes on, so the native-mode and conversion state is still loaded.
            if (records.Count <= 1)
            {
                cboCurrencyLabel.Visibility = Visibility.Collapsed;
                cboCurrency.Visibility = Visibility.Collapsed;
                labelNativeMode.Visibility = Visibility.Collapsed;
                chkNativeMode.Visibility = Visibility.Collapsed;
                labelDisplayConversion.Visibility = Visibility.Collapsed;
                chkDisplayConversion.Visibility = Visibility.Collapsed;
            }
            else
            {
                cboCurrency.ItemsSource = records;
                // The record flagged IsCurrent is selected, and if several are flagged the last
                // one wins. If none is flagged the combo stays empty, and EnableCurrencyControls
                // may then pick the record with rate 1.
                foreach (CurrencyRecord record in records)
                {
                    if (record.IsCurrent)
                        cboCurrency.SelectedItem = record;
                }
            }

            chkNativeMode.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.IsCurrencyNativeMode;
            // IsChecked was just assigned from the stored option, so it has a value here. Native
            // mode on disables the currency controls.
            EnableCurrencyControls(!chkNativeMode.IsChecked.Value);

            // When the skin forbids changing conversion, conversion is forced off in the checkbox
            // and the service, while the stored option is left as it is.
            if (!Skin.Current.GetValue("EnableDisplayConversionChange", true))
            {
                labelDisplayConversion.Visibility = Visibility.Collapsed;
                chkDisplayConversion.Visibility = Visibility.Collapsed;
                chkDisplayConversion.IsChecked = false;
                m_CurrencyService.DisplayConversion = false;
            }
            else
            {
                chkDisplayConversion.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayConversion;
                m_CurrencyService.DisplayConversion = chkDisplayConversion.IsChecked.Value;
            }
        }

        /// <summary>
        /// The not-installed message appears only when the notifier service exists and OpenOptions
        /// returns false. If there is no service, nothing happens.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            NotifierService notifierService = ServiceLocator.Get<NotifierService>();
            if (notifierService != null && !notifierService.OpenOptions())
                DialogHelper.GetParentDialogService(this).ShowMessage(new TranslatedText(TranslationId.NotifierErrorMessage_NotInstalled));
        }
        /// <summary>
        /// Runs the reset-filters command with the first lobby window as its target.
        /// </summary>
        private void btnRestFilters_Click(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Input.RoutedUICommand)PokerApplicationCommands.ResetFiltersToDefault).Execute(this, ServiceLocator.Get<CommonUI.Service.WindowLayoutService>().FindFirstWindowByType(CommonUI.Windows.WindowType.LobbyWindow));
        }

        private void chkDisplayConversion_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) checkbox counts as unchecked.
            m_CurrencyService.DisplayConversion = (chkDisplayConversion.IsChecked.HasValue && chkDisplayConversion.IsChecked.Value == true);
        }

        /// <summary>
        /// Only turning native mode on needs confirmation. If the user declines, the box is
        /// unchecked and the method returns without changing the service. Turning it off applies at
        /// once.
        /// </summary>
        private void chkNativeMode_Click(object sender, RoutedEventArgs e)
        {
            if (chkNativeMode.IsChecked.HasValue)
            {
                if (chkNativeMode.IsChecked.Value && DialogHelper.GetParentDialogService(this).ShowMessage(new TranslatedText(TranslationId.TID_NativeModeMessage),
                    new TranslatedText(TranslationId.TID_Caption_ConfirmationNeeded), TORRILOR.View.PMessageBoxButton.YesNo).DialogContentResult != TORRILOR.View.PDialogResult.Yes)
                {
                    chkNativeMode.IsChecked = false;
                    return;
                }
            }

            if (chkNativeMode.IsChecked.HasValue && chkNativeMode.IsChecked.Value)
            {
                m_CurrencyService.IsNativeMode = true;
                EnableCurrencyControls(false);
            }
            else
            {
                m_CurrencyService.IsNativeMode = false;
                EnableCurrencyControls(true);
            }

        }

        #endregion

        /// <summary>
        /// The currency combo and the conversion checkbox are always enabled or disabled together.
        /// When they are enabled with no currency selected, the first supported currency whose Rate
        /// is 1 is selected. If there is none, the combo stays empty.
        /// </summary>
        private void EnableCurrencyControls(bool enabled)
        {
            cboCurrency.IsEnabled = chkDisplayConversion.IsEnabled = enabled;

            if (enabled && cboCurrency.SelectedItem == null)
            {
                CurrencyRecord record = m_CurrencyService.SupportedCurrencies.FirstOrDefault(sc => sc.Rate == 1);
                if (record != null)
                    cboCurrency.SelectedItem = record;
            }
        }
    }
}
