/*
 * Shows every translation entry, grouped, with tools to switch, create, flag and save UI
 * translations. On load, a task builds one RuntimeTranslation for each TranslationId except Empty,
 * and a loading indicator stays up until the task's wait handle signals. The finished list is
 * passed to the dispatcher in one batch to fill Items. The language selector is refilled from
 * LocalizationManager whenever its language changes. Picking an entry in the selector sets the
 * manager's language.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonUI.Controls;
using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.Service;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TORRILOR.IO;
using CommonUI.Util;
using Microsoft.Win32;
using System.IO;

namespace CommonUI.Debug
{
  public partial class DebugTranslationWindow : Window
  {
    public DebugTranslationWindow()
    {
      this.Loaded += this.OnLoaded;
      this.InitializeComponent();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Items must exist before the task starts, because the dispatcher callback in
      // DoLoadTranslations fills this collection.
      this.Items = new ObservableCollection<RuntimeTranslation>();
      Task task = TORRILORApplication.Current.GetService<TaskManager>().CreateTask(this, "Load tranlsations", this.DoLoadTranslations);
      // Cleared before adding, so a repeated Loaded event does not add a second grouping on the
      // Group property.
      this.lstTranslations.Items.GroupDescriptions.Clear();
      this.lstTranslations.Items.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("Group"));
      this.lstTranslations.DisplayLoadingIndicator(true, task.AsyncWaitHandle, new TranslatedText(TranslationId.Loading, "Loading..."));
      ServiceLocator.Get<LocalizationManager>().LanguageChanged += DebugTranslationWindow_LanguageChanged;
      // Fill the selector now, because LanguageChanged only reports later changes.
      UpdateSupporteddLanguages();
    }

    private void DebugTranslationWindow_LanguageChanged(object sender, EventArgs e)
    {
      UpdateSupporteddLanguages();
    }

    private void UpdateSupporteddLanguages()
    {
      LocalizationManager lzMan = ServiceLocator.Get<LocalizationManager>();
      this.UILanguage.ItemsSource = FormatUtil.FormatLanguages(lzMan.SupportedLanguages);
      this.UILanguage.SelectedValue = lzMan.Language;
    }

    /// <summary>
    /// The list is built locally, and Items is touched only inside the dispatcher callback.
    /// </summary>
    private void DoLoadTranslations(Task task, object state)
    {
      List<RuntimeTranslation> translations = new List<RuntimeTranslation>();

      foreach (string n in Enum.GetNames(typeof(TranslationId)))
      {
        TranslationId id = (TranslationId)Enum.Parse(typeof(TranslationId), n);

        if (id != TranslationId.Empty)
        {
          RuntimeTranslation t = RuntimeTranslator.Get(id);
          translations.Add(t);
        }
      }
      // Background priority lets pending UI work run first. Clearing before adding makes a reload
      // replace the entries instead of appending to them.
      DispatcherHelper.BeginInvoke(this.Dispatcher, new UIAction(() =>
      {
        this.Items.Clear();
        foreach (RuntimeTranslation t in translations)
          this.Items.Add(t);
      }), System.Windows.Threading.DispatcherPriority.Background);

    }

    private void SetCurrentLanguage()
    {

    }

    private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Only edits to a translation's Value refresh the language bindings.
      if (e.PropertyName == "Value")
        TranslationHelper.Instance.RefreshLanguageBindings();
    }

    private void UILanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // SelectedItem can be null, for example while UpdateSupporteddLanguages replaces the
      // ItemsSource.
      if (this.UILanguage.SelectedItem == null)
        return;

      // The items are the FormatUtil.LanguageName objects produced by FormatLanguages.
      ServiceLocator.Get<LocalizationManager>().Language = ((FormatUtil.LanguageName)this.UILanguage.SelectedItem).LanguageCode;
    }

    public ObservableCollection<RuntimeTranslation> Items
    {
      get { return (ObservableCollection<RuntimeTranslation>)this.GetValue(ItemsProperty); }
      set { this.SetValue(ItemsProperty, value); }
    }

    public static readonly DependencyProperty ItemsProperty =
        DependencyProperty.Register("Items", typeof(ObservableCollection<RuntimeTranslation>), typeof(DebugTranslationWindow));

    private void btnNew_Click(object sender, RoutedEventArgs e)
    {
      LocalizationManager man = ServiceLocator.Get<LocalizationManager>();
      string lang = "TMP";

      // Registers a translation under the code "TMP" and switches the UI to it at once.
      man.CreateNewTranslation(lang, string.Empty);
      man.Language = lang;
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
      RuntimeTranslator.RefreshAll(true);
    }

    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
      LocalizationManager man = ServiceLocator.Get<LocalizationManager>();
      SaveFileDialog sfd = new SaveFileDialog();

      // Suggests a name built from the current language code, e.g. "translation-de.xml" when
      // Language is "de".
      sfd.FileName = string.Format("translation-{0}.xml", man.Language);
      sfd.DefaultExt = ".xml";

      // ShowDialog returns a nullable bool, and null counts as a cancel.
      if (sfd.ShowDialog().GetValueOrDefault(false))
      {
        ITranslate transltor = null;

        transltor = man.FindTranslatorForLang( man.Language );

        // FileMode.Create overwrites an existing file, and the using block closes the stream after
        // Save.
        using (FileStream fs = new FileStream(sfd.FileName, FileMode.Create))
          transltor.Save(fs, man.Language);
      }

    }

    private void btnFlagAll_Click(object sender, RoutedEventArgs e)
    {
      RuntimeTranslator.FlagAll();
    }

    private void btnUnFlagAll_Click(object sender, RoutedEventArgs e)
    {
      RuntimeTranslator.UnFlagAll();
    }


  }
}
