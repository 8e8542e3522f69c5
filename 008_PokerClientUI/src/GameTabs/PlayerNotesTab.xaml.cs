/*
 * Shows and edits the local player's note on a chosen table player: seven category labels, a flag
 * that picks one of them, free text and an ignore switch. Label text is loaded from the default
 * general game options. Empty labels are coerced to translated defaults, and every label change is
 * written back to those options. SelectedPlayer drives ActiveFlag through a one-way binding, and
 * each change of either rebuilds the two-way binding that makes ActiveLabel an editable alias for
 * the label of the current flag. A separate converter maps a note flag to a skin element path for
 * the radio buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.View;
using CommonUI.Controls;
using CommonUI.Util;

namespace PokerClient.UI.GameTabs
{
  /// <summary>
  /// Interaction logic for PlayerNotesTab.xaml
  /// </summary>
  public partial class PlayerNotesTab : BaseGameTab
  {
    #region Dependency Properties

    /// <summary>
    /// Each category label property follows the same pattern: it defaults to empty, its coerce
    /// callback swaps empty text for the translated default of its own flag, and its change
    /// callback saves the text to the general options.
    /// </summary>
    public static readonly DependencyProperty HotPlayerLabelProperty = DependencyProperty.Register(
      "HotPlayerLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceHotPlayerLabelChanged));

    public static readonly DependencyProperty VeryGoodLabelProperty = DependencyProperty.Register(
      "VeryGoodLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceVeryGoodLabelChanged));

    public static readonly DependencyProperty GoodLabelProperty = DependencyProperty.Register(
      "GoodLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceGoodLabelChanged));

    public static readonly DependencyProperty FairLabelProperty = DependencyProperty.Register(
      "FairLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceFairLabelChanged));

    public static readonly DependencyProperty TightLabelProperty = DependencyProperty.Register(
      "TightLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceTightLabelChanged));

    public static readonly DependencyProperty EasyMoneyLabelProperty = DependencyProperty.Register(
      "EasyMoneyLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceEasyMoneyLabelChanged));

    public static readonly DependencyProperty UnknownLabelProperty = DependencyProperty.Register(
      "UnknownLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceUnknownLabelChanged));

    /// <summary>
    /// Set in OnInitialized by a one-way binding to SelectedPlayer.MyNote.Flag, so local
    /// assignments are overwritten when that source changes. Every change rebuilds the ActiveLabel
    /// binding.
    /// </summary>
    public static readonly DependencyProperty ActiveFlagProperty = DependencyProperty.Register(
      "ActiveFlag",
      typeof(NoteFlag),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(NoteFlag.None, OnActiveFlagChanged));

    /// <summary>
    /// Has no binding while ActiveFlag is None. Otherwise it is bound two-way to the label property
    /// that matches the flag, so edits here flow into that label and from there into the options.
    /// </summary>
    public static readonly DependencyProperty ActiveLabelProperty = DependencyProperty.Register(
      "ActiveLabel",
      typeof(string),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        string.Empty,
        OnLabelChanged,
        OnCoerceActiveLabelChanged));

    /// <summary>
    /// A change rebuilds the ActiveLabel binding. The ActiveFlag binding path goes through this
    /// property, so it follows the new player's note as well.
    /// </summary>
    public static readonly DependencyProperty SelectedPlayerProperty = DependencyProperty.Register(
      "SelectedPlayer",
      typeof(PokerPlayer),
      typeof(PlayerNotesTab),
      new FrameworkPropertyMetadata(
        null,
        OnSelectedPlayerChanged));

    #endregion

    static PlayerNotesTab()
    {
      // Gives ViewSize a Normal default for this tab. The callback it registers does nothing.
      BaseGameTab.ViewSizeProperty.OverrideMetadata(
        typeof(PlayerNotesTab),
        new FrameworkPropertyMetadata(
          GameViewSize.Normal,
          OnViewSizeChanged));
    }

    /// <summary>
    /// Translated once, when the type is initialised. CoerceLabelValue indexes this array by the
    /// integer value of a NoteFlag, so its order must follow the numeric order of that enum.
    /// </summary>
    static string[] m_DefaultPlayerNoteLabels =
      new[]
      {
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorGray), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorYellow), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorGreen), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorBlue), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorRed), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorOrange), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorCyan), 
        (string)new TranslatedText(TranslationId.TabPlayerNotesColorPurple)
      };

    #region Constructor

    public PlayerNotesTab()
    {
      // The named controls used by UpdateBindings and SetTable exist only after this call.
      InitializeComponent();

      // Both command bindings rely on their CanExecute handlers to keep the Execute handlers from
      // running without a selected player and note.
      CommandBindings.Add(
        new CommandBinding(
          PokerApplicationCommands.PlayerNotesClearText, 
          ExecutePlayerNotesClearText, 
          CanExecutePlayerNotesClearText));

      CommandBindings.Add(
        new CommandBinding(
          PokerApplicationCommands.PlayerNotesDeleteAll, 
          ExecutePlayerNotesDeleteAll, 
          CanExecutePlayerNotesDeleteAll));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the array instance itself, not a copy, so writing into it changes the text that
    /// coercion later supplies.
    /// </summary>
    public static string[] DefaultLabels
    {
      get { return m_DefaultPlayerNoteLabels; }
    }

    public string HotPlayerLabel
    {
      get { return (string)GetValue(HotPlayerLabelProperty); }
      set { SetValue(HotPlayerLabelProperty, value); }
    }

    public string VeryGoodLabel
    {
      get { return (string)GetValue(VeryGoodLabelProperty); }
      set { SetValue(VeryGoodLabelProperty, value); }
    }

    public string GoodLabel
    {
      get { return (string)GetValue(GoodLabelProperty); }
      set { SetValue(GoodLabelProperty, value); }
    }

    public string FairLabel
    {
      get { return (string)GetValue(FairLabelProperty); }
      set { SetValue(FairLabelProperty, value); }
    }

    public string TightLabel
    {
      get { return (string)GetValue(TightLabelProperty); }
      set { SetValue(TightLabelProperty, value); }
    }

    public string EasyMoneyLabel
    {
      get { return (string)GetValue(EasyMoneyLabelProperty); }
      set { SetValue(EasyMoneyLabelProperty, value); }
    }

    public string UnknownLabel
    {
      get { return (string)GetValue(UnknownLabelProperty); }
      set { SetValue(UnknownLabelProperty, value); }
    }

    public NoteFlag ActiveFlag
    {
      get { return (NoteFlag)GetValue(ActiveFlagProperty); }
      set { SetValue(ActiveFlagProperty, value); }
    }

    public string ActiveLabel
    {
      get { return (string)GetValue(ActiveLabelProperty); }
      set { SetValue(ActiveLabelProperty, value); }
    }

    public PokerPlayer SelectedPlayer
    {
      get { return (PokerPlayer)GetValue(SelectedPlayerProperty); }
      set { SetValue(SelectedPlayerProperty, value); }
    }

    #endregion

    /// <summary>
    /// Case-sensitive ordinal match on PlayerName, and the first match wins. If no name matches,
    /// SelectedPlayer keeps its current value.
    /// </summary>
    public void SelectPlayer(string playerName)
    {
      foreach (PokerPlayer currentPlayer in PlayersList)
      {
        if (currentPlayer.PlayerName.Equals(playerName, StringComparison.Ordinal))
        {
          SelectedPlayer = currentPlayer;
         break;
        }
      }
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      // Assigning these labels runs coercion and OnLabelChanged. A blank stored label is therefore
      // replaced by its translated default, and that default is written back into the same options
      // object.
      GeneralOptions generalOptions = ServiceLocator.Get<GameOptionsManager>().Default.General;
      HotPlayerLabel = generalOptions.NoteTabLabelHot;
      VeryGoodLabel = generalOptions.NoteTabLabelVeryGood;
      GoodLabel = generalOptions.NoteTabLabelGood;
      FairLabel = generalOptions.NoteTabLabelFair;
      TightLabel = generalOptions.NoteTabLabelTight;
      EasyMoneyLabel = generalOptions.NoteTabLabelEasyMoney;
      UnknownLabel = generalOptions.NoteTabLabelUnknown;

      // Created only after the labels are loaded. Once the flag arrives, SetActiveLabelBinding can
      // point ActiveLabel at a label that already holds its final text.
      Binding binding = new Binding();
      binding.RelativeSource = RelativeSource.Self;
      binding.Path = new PropertyPath("SelectedPlayer.MyNote.Flag");
      binding.Mode = BindingMode.OneWay;
      SetBinding(ActiveFlagProperty, binding);
    }

    protected override void SetTable(TORRILOR.Game.Poker.Zones.PokerTableZone zone)
    {
      base.SetTable(zone);

      // A null table leaves the player combo box untouched.
      if ((Table == null))
      {
        return;
      }

      // Queued at Background priority, so it runs after higher-priority dispatcher work already
      // pending. When it runs, an empty selection becomes the first entry, while an existing user
      // choice is kept.
      DispatcherHelper.BeginInvoke(
        Dispatcher,
        (UIAction)(() =>
        {
          if (cboPlayer.SelectedIndex == -1)
          {
            cboPlayer.SelectedIndex = 0;
          }
        }),
        DispatcherPriority.Background);
    }

    #region Commands

    /// <summary>
    /// Enabled only when a player with a note is selected and the note has text.
    /// </summary>
    private void CanExecutePlayerNotesClearText(object sender, CanExecuteRoutedEventArgs e)
    {
      // The null-conditional chain makes a missing player or missing note count as "nothing to
      // clear".
      e.CanExecute = !string.IsNullOrEmpty(SelectedPlayer?.MyNote?.Note);
    }

    private void ExecutePlayerNotesClearText(object sender, ExecutedRoutedEventArgs e)
    {
      // Only the text is cleared. The flag and the ignore setting stay as they are.
      SelectedPlayer.MyNote.Note = string.Empty;
    }

    /// <summary>
    /// Enabled only while a selected player's note holds something, as reported by IsEmpty.
    /// </summary>
    private void CanExecutePlayerNotesDeleteAll(object sender, CanExecuteRoutedEventArgs e)
    {
      // A null anywhere in the chain yields null, which is not equal to false, so the command
      // stays disabled.
      e.CanExecute = SelectedPlayer?.MyNote?.IsEmpty == false;
    }

    private void ExecutePlayerNotesDeleteAll(object sender, ExecutedRoutedEventArgs e)
    {
      // Resetting the flag to None makes ActiveFlag follow through its binding, which clears the
      // ActiveLabel binding.
      SelectedPlayer.MyNote.Flag = NoteFlag.None;
      SelectedPlayer.MyNote.Ignore = false;
      SelectedPlayer.MyNote.Note = string.Empty;
    }

    #endregion

    #region Property Changed Callbacks & Event Handlers

    #region HotPlayerLabel

    private static object OnCoerceHotPlayerLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.HotPlayer);
    }

    #endregion HotPlayerLabel

    #region VeryGoodLabel

    private static object OnCoerceVeryGoodLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.VeryGood);
    }

    #endregion VeryGoodLabel

    #region GoodLabel

    private static object OnCoerceGoodLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.Good);
    }

    #endregion GoodLabel

    #region FairLabel

    private static object OnCoerceFairLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.Fair);
    }

    #endregion FairLabel

    #region TightLabel

    private static object OnCoerceTightLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.Tight);
    }

    #endregion TightLabel

    #region EasyMoneyLabel

    private static object OnCoerceEasyMoneyLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.EasyMoney);
    }

    #endregion EasyMoneyLabel

    #region UnknownLabel

    private static object OnCoerceUnknownLabelChanged(DependencyObject sender, object value)
    {
      return CoerceLabelValue(sender, value, NoteFlag.Unknown);
    }

    #endregion UnknownLabel

    #region ActiveLabel

    /// <summary>
    /// Coerces against the flag that is active at this moment, so an empty ActiveLabel gets the
    /// default text of the currently selected category.
    /// </summary>
    private static object OnCoerceActiveLabelChanged(DependencyObject sender, object value)
    {
      PlayerNotesTab notesTab = sender as PlayerNotesTab;

      if (notesTab != null)
      {
        return CoerceLabelValue(sender, value, notesTab.ActiveFlag);
      }

      return value;
    }

    #endregion ActiveLabel

    private static object CoerceLabelValue(DependencyObject sender, object value, NoteFlag flag)
    {
      // Only a null or empty string is replaced. For example, "" set on GoodLabel becomes the
      // entry at index (int)NoteFlag.Good, while any other text, such as "Sharks", is kept as it
      // is.
      object newValue = ((value is string) && string.IsNullOrEmpty((string)value)) ? m_DefaultPlayerNoteLabels[(int)flag] : value;

      // A substituted value means the displayed text differs from what was assigned, so the radio
      // captions and ActiveLabel are refreshed at once.
      if (!newValue.Equals(value))
      {
        PlayerNotesTab notesTab = sender as PlayerNotesTab;

        if (notesTab != null)
        {
          notesTab.UpdateBindings();
        }
      }

      return newValue;
    }

    private static void OnLabelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      PlayerNotesTab notesTab = sender as PlayerNotesTab;

      if (notesTab == null)
      {
        return;
      }

      // Stays None unless the selected player has a note that is not empty. In that case an
      // ActiveLabel change is not written to any options field.
      NoteFlag noteFlag = NoteFlag.None;

      if (notesTab.SelectedPlayer != null && notesTab.SelectedPlayer.MyNote != null && !notesTab.SelectedPlayer.MyNote.IsEmpty)
      {
        noteFlag = notesTab.SelectedPlayer.MyNote.Flag;
      }

      GeneralOptions generalOptions = ServiceLocator.Get<GameOptionsManager>().Default.General;

      // A change to a category label saves that label. A change to ActiveLabel saves into the
      // field of the note's current flag. With two-way binding, an ActiveLabel edit also updates
      // the bound label, and that update saves again through its own branch.
      if ((e.Property == HotPlayerLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.HotPlayer)))
      {
        // NewValue is the coerced value, so an emptied label is saved as its translated default
        // rather than as an empty string.
        generalOptions.NoteTabLabelHot = (string)e.NewValue;
      }
      else if ((e.Property == VeryGoodLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.VeryGood)))
      {
        generalOptions.NoteTabLabelVeryGood = (string)e.NewValue;
      }
      else if ((e.Property == GoodLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.Good)))
      {
        generalOptions.NoteTabLabelGood = (string)e.NewValue;
      }
      else if ((e.Property == FairLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.Fair)))
      {
        generalOptions.NoteTabLabelFair = (string)e.NewValue;
      }
      else if ((e.Property == TightLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.Tight)))
      {
        generalOptions.NoteTabLabelTight = (string)e.NewValue;
      }
      else if ((e.Property == EasyMoneyLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.EasyMoney)))
      {
        generalOptions.NoteTabLabelEasyMoney = (string)e.NewValue;
      }
      else if ((e.Property == UnknownLabelProperty) || ((e.Property == ActiveLabelProperty) && (noteFlag == NoteFlag.Unknown)))
      {
        generalOptions.NoteTabLabelUnknown = (string)e.NewValue;
      }

      // Runs after every label change, including ones that match no branch, so the radio captions
      // always show the current text.
      notesTab.UpdateBindings();
    }

    /// <summary>
    /// Pulls fresh values into the Content bindings of the eight radio buttons declared in markup.
    /// Any of them missing a Content binding would make its call fail.
    /// </summary>
    private void UpdateBindings()
    {
      rdoHot.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoVeryGood.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoGood.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoFair.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoTight.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoEasyMoney.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoUnknown.GetBindingExpression(ContentProperty).UpdateTarget();
      rdoMini.GetBindingExpression(ContentProperty).UpdateTarget();

      // ActiveLabel has no binding while ActiveFlag is None, hence the null check.
      BindingExpression bindingExpression = GetBindingExpression(ActiveLabelProperty);

      if (bindingExpression != null)
      {
        bindingExpression.UpdateTarget();
      }
    }

    /// <summary>
    /// The player change and the flag change that follows from it both rebuild the binding. The
    /// rebuild is idempotent because it always clears first.
    /// </summary>
    private static void OnSelectedPlayerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      PlayerNotesTab notesTab = sender as PlayerNotesTab;

      if (notesTab == null)
      {
        return;
      }

      notesTab.SetActiveLabelBinding();
    }

    private static void OnActiveFlagChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      PlayerNotesTab notesTab = sender as PlayerNotesTab;

      if (notesTab == null)
      {
        return;
      }

      notesTab.SetActiveLabelBinding();
    }

    private void SetActiveLabelBinding()
    {
      // Clearing first stops ActiveLabel from staying bound to the label of the previous flag when
      // the flag or the player changes.
      BindingOperations.ClearBinding(this, ActiveLabelProperty);

      if (ActiveFlag == NoteFlag.None)
      {
        return;
      }

      Binding binding = new Binding();
      binding.RelativeSource = RelativeSource.Self;
      // Two-way, so typing into ActiveLabel edits the category label of the current flag directly.
      binding.Mode = BindingMode.TwoWay;

      switch (ActiveFlag)
      {
        case NoteFlag.HotPlayer:
          binding.Path = new PropertyPath("HotPlayerLabel");
          break;

        case NoteFlag.VeryGood:
          binding.Path = new PropertyPath("VeryGoodLabel");
          break;

        case NoteFlag.Good:
          binding.Path = new PropertyPath("GoodLabel");
          break;

        case NoteFlag.Fair:
          binding.Path = new PropertyPath("FairLabel");
          break;

        case NoteFlag.Tight:
          binding.Path = new PropertyPath("TightLabel");
          break;

        case NoteFlag.EasyMoney:
          binding.Path = new PropertyPath("EasyMoneyLabel");
          break;

        case NoteFlag.Unknown:
          binding.Path = new PropertyPath("UnknownLabel");
          break;
      }

      // Attaching the binding immediately copies the chosen label into ActiveLabel, which runs its
      // coercion and change callbacks.
      SetBinding(ActiveLabelProperty, binding);
    }

    private static void OnViewSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
    }

    #endregion

  }

  public class NoteFlagToSkinElementConverter : IValueConverter
  {
    #region IValueConverter Members

    /// <summary>
    /// Maps a note flag to the path of the skin element used for its radio button. A value that is
    /// not a NoteFlag, and any flag not listed below (Unknown and None among them), gets the gray
    /// element.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string elementName = "Table/Controls/NotesGrayRadio";

      if (value is NoteFlag)
      {
        switch ((NoteFlag)value)
        {
          case NoteFlag.HotPlayer:
            elementName = "Table/Controls/NotesRedRadio";
            break;

          case NoteFlag.VeryGood:
            elementName = "Table/Controls/NotesOrangeRadio";
            break;

          case NoteFlag.Good:
            elementName = "Table/Controls/NotesYellowRadio";
            break;

          case NoteFlag.Fair:
            elementName = "Table/Controls/NotesCyanRadio";
            break;

          case NoteFlag.Tight:
            elementName = "Table/Controls/NotesBlueRadio";
            break;

          case NoteFlag.EasyMoney:
            elementName = "Table/Controls/NotesGreenRadio";
            break;

          default:
            elementName = "Table/Controls/NotesGrayRadio";
            break;
        }
      }

      return elementName;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The converter works one way only, and any attempt to convert back throws.
      throw new NotSupportedException();
    }

    #endregion
  }
}
