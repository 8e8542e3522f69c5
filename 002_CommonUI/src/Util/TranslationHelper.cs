namespace CommonUI.Util
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Bindable source for translated texts. The application creates one instance in its resources
  /// (x:Key "Translations"); that instance becomes <see cref="Instance"/>, and listeners refresh
  /// their texts when <see cref="RefreshLanguageBindings"/> is called after a language change.
  /// </summary>
  public class TranslationHelper : INotifyPropertyChanged
  {
    /// <summary>
    /// The most recently created helper, or null while none has been created.
    /// </summary>
    private static TranslationHelper m_Instance;

    /// <summary>
    /// Creates the helper and makes it the current <see cref="Instance"/>.
    /// </summary>
    public TranslationHelper()
    {
      m_Instance = this;
    }

    /// <summary>
    /// Gets the current helper; null until the application has created one.
    /// </summary>
    public static TranslationHelper Instance
    {
      get { return m_Instance; }
    }

    /// <summary>
    /// Raised with an empty property name (all properties) when the language bindings are refreshed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Tells every binding and listener on this helper that all texts may have changed.
    /// </summary>
    public void RefreshLanguageBindings()
    {
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(String.Empty));
      }
    }
  }
}
