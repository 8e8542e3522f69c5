using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

using TORRILOR.Game.Common;
using TORRILOR.Skinning;

using CommonUI.Util;
using PokerClient.UI.Converters;
using PokerClient.UI.Controls;
using Microsoft.Win32;
using System.Resources;
using TORRILOR;

namespace PokerClient.UI
{
  /// <summary>
  /// Shared converter instances for XAML bindings via x:Static; each is created once per process
  /// and reused by every binding that references it.
  /// </summary>
  public static class ValueConverters
  {
    /// <summary>
    /// These converters carry no constructor settings, so one shared instance serves every binding.
    /// </summary>
    public static readonly InstanceOfConverter InstanceOfConverter = new InstanceOfConverter();
    public static readonly PlayerNotesFlagsConverter PlayerNotesFlagsConverter = new PlayerNotesFlagsConverter();
    public static readonly ListViewImagePathConverter ListViewImagePathConverter = new ListViewImagePathConverter();
    public static readonly HalfValueConverter HalfValueConverter = new HalfValueConverter();

    /// <summary>
    /// Skin and colour converters used by themed brushes and backgrounds.
    /// </summary>
    public static readonly AssetIDToBrushConverter AssetIDToBrushConverter = new AssetIDToBrushConverter();
    public static readonly BackgroundConverter BackgroundConverter = new BackgroundConverter();
    public static readonly BrightnessToColorConverter BrightnessToColorConverter = new BrightnessToColorConverter();
    public static readonly ColorToAlphaColorConverter ColorToAlphaColorConverter = new ColorToAlphaColorConverter();

    /// <summary>
    /// Formats a value given a string format
    /// </summary>
    public static readonly StringFormatConverter StringFormatConverter = new StringFormatConverter();

    /// <summary>
    /// Formats a value given a Decimal format
    /// </summary>
    public static readonly DecimalFormatConverter DecimalFormatConverter = new DecimalFormatConverter();

    /// <summary>
    /// Formats a value given a string format
    /// </summary>
    public static readonly MultiStringFormatConverter MultiStringFormatConverter = new MultiStringFormatConverter();

    /// <summary>
    /// Formats the buy-in price for a Gold Card priced tournament
    /// </summary>
    public static readonly GoldCardCountConverter GoldCardCountConverter = new GoldCardCountConverter();

    /// <summary>
    /// Converts numbers to strings showing a dash instead of "0"
    /// </summary>
    public static readonly ZeroToDashConverter ZeroToDashConverter = new ZeroToDashConverter();

    /// <summary>
    /// Converts the addon slider loop count into a readable string (like +2000 each hour)
    /// </summary>
    public static readonly TournamentAddonToStringConverter TournamentAddonToStringConverter = new TournamentAddonToStringConverter();

    /// <summary>
    /// Converts the rebuy settings into a readable string
    /// </summary>
    public static readonly TournamentRebuyToStringConverter TournamentRebuyToStringConverter = new TournamentRebuyToStringConverter();

    /// <summary>
    /// Converts a WindowLayoutSize to a readable string or visibility in the TableHeaders DataTemplates
    /// </summary>
    public static readonly WindowLayoutSizeConverter WindowLayoutSizeConverter = new WindowLayoutSizeConverter();

    /// <summary>
    /// Checks the type of a parameter
    /// </summary>
    public static readonly TypeCheckConverter TypeCheckConverter = new TypeCheckConverter();

    /// <summary>
    /// Checks the type of a parameter
    /// </summary>
    public static readonly TypeCheckConverter TypeCheckToBoolConverter = new TypeCheckConverter(true);

    /// <summary>
    /// Converts a SolidColorBrush to a Color
    /// </summary>
    public static readonly SolidBrushToColorConverter SolidBrushToColorConverter = new SolidBrushToColorConverter();

    /// <summary>
    /// Converts an integer binding value into a colour.
    /// </summary>
    public static readonly IntToColorConverter IntToColorConverter = new IntToColorConverter();

    /// <summary>
    /// Converts a true or false into Visibility.Visible or Visibility.Collapsed
    /// </summary>
    public static readonly BoolToVisibilityConverter BoolToVisibilityConverter = new BoolToVisibilityConverter();

    /// <summary>
    /// Compares three or more bool values to return a Visibility.Visible or a Visibility.Collapsed (or optionally a Visibility.Hidden)
    /// </summary>
    public static readonly MultiBoolToVisibilityConverter MultiBoolToVisibilityConverter = new MultiBoolToVisibilityConverter();

    /// <summary>
    /// Compares three or more bool values to return Visibility.Visible or Visibility.Collapsed in the AND fashion)
    /// </summary>
    public static readonly MultiBoolToVisibilityConverter MultiBoolToCollapsedVisibilityConverter = new MultiBoolToVisibilityConverter(MultiBoolToVisibilityConverter.BooleanOperator.And, falseVisibility: Visibility.Collapsed);

    /// <summary>
    /// Compares three or more bool values to return Visibility.Visible or Visibility.Collapsed in the OR fashion)
    /// </summary>
    public static readonly MultiBoolToVisibilityConverter MultiBoolOrToCollapsedVisibilityConverter = new MultiBoolToVisibilityConverter(MultiBoolToVisibilityConverter.BooleanOperator.Or, falseVisibility: Visibility.Collapsed);

    /// <summary>
    /// Compares three or more bool values to return Visibility.Visible or Visibility.Collapsed in the OR fashion, with the output being negated)
    /// </summary>
    public static readonly MultiBoolToVisibilityConverter NegateMultiBoolOrToCollapsedVisibilityConverter = new MultiBoolToVisibilityConverter(MultiBoolToVisibilityConverter.BooleanOperator.Or, invertResult: true, falseVisibility: Visibility.Collapsed);

    /// <summary>
    /// 2 Booleans AND
    /// </summary>
    public static readonly AndConverter AndConverter = new AndConverter();

    /// <summary>
    /// 2 Booleans NOR
    /// </summary>
    public static readonly NorConverter NorConverter = new NorConverter();

    /// <summary>
    /// Combines boolean inputs with OR; pairs with AndConverter and NorConverter above.
    /// </summary>
    public static readonly OrConverter OrConverter = new OrConverter();

    /// <summary>
    /// Determines if value one is greater than value two
    /// </summary>
    public static readonly GreaterThanConverter GreaterThanConverter = new GreaterThanConverter();

    /// <summary>
    /// Determines if value one is less than value two
    /// </summary>
    public static readonly LessThanConverter LessThanConverter = new LessThanConverter();

    /// <summary>
    /// Converts an Enumeration value into a Boolean using the passed Enumeration value as the parameter
    /// </summary>
    public static readonly EnumToBooleanConverter EnumToBooleanConverter = new EnumToBooleanConverter();

    /// <summary>
    /// Negated version of EnumToBooleanConverter
    /// </summary>
    public static readonly EnumToBooleanConverter NegateEnumToBooleanConverter = new EnumToBooleanConverter(true);

    /// <summary>
    /// Compares the Enumeration value provided with the Enumeration value of the parameter to give it a visibility of Visible or Collapsed.
    /// </summary>
    public static readonly EnumToCollapsedVisibilityConverter EnumToCollapsedVisibilityConverter = new EnumToCollapsedVisibilityConverter();

    /// <summary>
    /// Compares the Enumeration value provided with the Enumeration value of the parameter to give it a visibility.
    /// </summary>
    public static readonly EnumToVisibilityConverter EnumToVisibilityConverter = new EnumToVisibilityConverter();

    /// <summary>
    /// Negated version of EnumToCollapsedVisibilityConverter
    /// </summary>
    public static readonly NegateEnumToCollapsedVisibilityConverter NegateEnumToCollapsedVisibilityConverter = new NegateEnumToCollapsedVisibilityConverter();

    /// <summary>
    /// Checks to see if a Double is an exact match for a Double of a different value
    /// </summary>
    public static readonly EqualToVisibilityConverter EqualToVisibilityConverter = new EqualToVisibilityConverter();

    /// <summary>
    /// Compares two double values returning a Visibility.Collapsed if the are equal.
    /// </summary>
    public static readonly EqualToCollapsedVisibilityConverter EqualToCollapsedVisibilityConverter = new EqualToCollapsedVisibilityConverter();

    /// <summary>
    /// Compares two double values returning the Boolean if they are equal.
    /// </summary>
    public static readonly EqualCheckConverter EqualCheckConverter = new EqualCheckConverter();

    /// <summary>
    /// Compares two double values returning the Boolean if they are NOT equal.
    /// </summary>
    public static readonly EqualCheckConverter NotEqualCheckConverter = new EqualCheckConverter(true);

    /// <summary>
    /// Compares two double values returning the Boolean if they are equal.
    /// </summary>
    public static readonly EqualCheckMultiConverter EqualCheckMultiConverter = new EqualCheckMultiConverter();

    /// <summary>
    /// Converts Double values into a Visibility of Visible or Collapsed if they are Equal
    /// </summary>
    public static readonly NotEqualToVisibilityConverter NotEqualToVisibilityConverter = new NotEqualToVisibilityConverter();

    /// <summary>
    /// Converts Double values into a Visibility of Visible or Collapsed if they are Equal
    /// </summary>
    public static readonly NotEqualToCollapsedVisibilityConverter NotEqualToCollapsedVisibilityConverter = new NotEqualToCollapsedVisibilityConverter();

    /// <summary>
    /// Takes a Bool and inverts it
    /// </summary>
    public static readonly TrueToFalseConverter TrueToFalseConverter = new TrueToFalseConverter();

    /// <summary>
    /// Converts numbers to strings showing an empty string instead of "0"
    /// </summary>
    public static readonly ZeroToEmptyStringConverter ZeroToEmptyStringConverter = new ZeroToEmptyStringConverter();

    /// <summary>
    /// Takes an Object value and determines if it is null and returns a bool
    /// </summary>
    public static readonly NullToBooleanConverter NullToBooleanConverter = new NullToBooleanConverter();

    /// <summary>
    /// Takes an Object value and compares it to Null, returning true if it is NOT null
    /// </summary>
    public static readonly NullToVisibilityConverter NullToVisibilityConverter = new NullToVisibilityConverter();

    /// <summary>
    /// Collapsed variant of NullToVisibilityConverter, so a hidden element also gives up its layout
    /// space.
    /// </summary>
    public static readonly NullToCollapsedVisibilityConverter NullToCollapsedVisibilityConverter = new NullToCollapsedVisibilityConverter();

    /// <summary>
    /// Inverted version of BoolToVisibilityConverter (TrueToFalseConverter with BoolToVisibilityConverter)
    /// </summary>
    public static readonly NegateBoolToVisibilityConverter NegateBoolToVisibilityConverter = new NegateBoolToVisibilityConverter();

    /// <summary>
    /// True To False Converter
    /// </summary>
    public static readonly NegateBoolConverter NegateBoolConverter = new NegateBoolConverter();

    /// <summary>
    /// Converts a Boolean to a visibility of Visible or Collapsed (Currently NOT MVVM compliant)
    /// </summary>
    public static readonly BoolToCollapsedVisibilityConverter BoolToCollapsedVisibilityConverter = new BoolToCollapsedVisibilityConverter();

    /// <summary>
    /// Inverted version of BoolToCollapsedVisibilityConverter
    /// </summary>
    public static readonly NegateBoolToCollapsedVisibilityConverter NegateBoolToCollapsedVisibilityConverter = new NegateBoolToCollapsedVisibilityConverter();

    /// <summary>
    /// Entry Switcher
    /// </summary>
    public static readonly VisibilityToggleConverter VisibilityToggleConverter = new VisibilityToggleConverter();

    /// <summary>
    /// Takes an Object and compares it to Null, returning visible if it is NOT null
    /// </summary>
    public static readonly NotNullVisibilityConverter NotNullVisibilityConverter = new NotNullVisibilityConverter();

    /// <summary>
    /// Takes an Object and compares it to Null, returning visible if it is NOT null
    /// </summary>
    public static readonly NotNullCollapsedVisibilityConverter NotNullCollapsedVisibilityConverter = new NotNullCollapsedVisibilityConverter();

    /// <summary>
    /// Takes an Object and compares it to Null, returning visible if it is null
    /// </summary>
    public static readonly NullVisibilityConverter NullVisibilityConverter = new NullVisibilityConverter();

    /// <summary>
    /// Takes an Object and compares it to Null, returning visible or collapsed depending on the result of the comparison
    /// </summary>
    public static readonly NullCollapsedVisibilityConverter NullCollapsedVisibilityConverter = new NullCollapsedVisibilityConverter();

    /// <summary>
    /// WindowSize with WindowLayoutSize
    /// </summary>
    public static readonly ViewSizeToCollapsedVisibilityConverter ViewSizeToCollapsedVisibilityConverter = new ViewSizeToCollapsedVisibilityConverter();

    /// <summary>
    /// Creates a string for the game header details (stakes, gametype, etc)
    /// </summary>
    public static readonly GameHeaderDescriptionConverter GameHeaderDescriptionConverter = new GameHeaderDescriptionConverter();

    /// <summary>
    /// Formats the value as a percentage with 1 decimal point
    /// </summary>
    public static readonly FloatAsPercentageConverter FloatAsPercentageConverter = new FloatAsPercentageConverter();

    /// <summary>
    /// Formats the value as a percentage with 1 decimal point
    /// </summary>
    public static readonly IntAsPercentageConverter IntAsPercentageConverter = new IntAsPercentageConverter();


    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly TournamentLateRegistrationToStringConverter TournamentLateRegistrationToStringConverter = new TournamentLateRegistrationToStringConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly TournamentStateToStringConverter TournamentStateToStringConverter = new TournamentStateToStringConverter();

    /// <summary>
    /// Converts a TournamentEntry entry fee into a string
    /// </summary>
    public static readonly ShortTournamentEntryConverter ShortTournamentEntryConverter = new ShortTournamentEntryConverter();

    /// <summary>
    /// Converts a tournament payout to a short string to use in the table header details
    /// </summary>
    public static readonly TournamentPayoutToShortStringConverter TournamentPayoutToShortStringConverter = new TournamentPayoutToShortStringConverter();

    /// <summary>
    /// Converts TournamentPlayerChips to a string
    /// </summary>
    public static readonly TournamentPlayerChipsToStringConverter TournamentPlayerChipsToStringConverter = new TournamentPlayerChipsToStringConverter();

    /// <summary>
    /// Converts Tournament Payouts list to a visibility check
    /// </summary>
    public static readonly TournamentPaidPlacesToCollapsedVisibilityConverter TournamentPaidPlacesToCollapsedVisibilityConverter = new TournamentPaidPlacesToCollapsedVisibilityConverter();

    /// <summary>
    /// Converts Tournament Payouts list to a decimal value which is the Prize Pool
    /// </summary>
    public static readonly TournamentPayoutsToPrizePoolConverter TournamentPayoutsToPrizePoolConverter = new TournamentPayoutsToPrizePoolConverter();

    /// <summary>
    /// Converts DateTime to a date string formatted correctly for PokerClient
    /// </summary>
    public static readonly DateConverter DateConverter = new DateConverter();

    /// <summary>
    /// Converts System.DateTime into a string the TableList tournament table headers can use
    /// </summary>
    public static readonly TournamentStartDateConverter TournamentStartDateConverter = new TournamentStartDateConverter();

    /// <summary>
    /// Converts System.DateTime into a string the TableList tournament table headers can use for use as a ToolTip
    /// </summary>
    public static readonly TournamentStartDateTooltipConverter TournamentStartDateTooltipConverter = new TournamentStartDateTooltipConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly PokerLimitTypeToShortStringConverter PokerLimitTypeToShortStringConverter = new PokerLimitTypeToShortStringConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly PokerLimitTypeToStringConverter PokerLimitTypeToStringConverter = new PokerLimitTypeToStringConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly TournamentRuleGroupToStringConverter TournamentRuleGroupToStringConverter = new TournamentRuleGroupToStringConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly TournamentRoundLevelToStringConverter TournamentRoundLevelToStringConverter = new TournamentRoundLevelToStringConverter();

    /// <summary>
    /// Converts a enum in to a short string
    /// </summary>
    public static readonly PokerGameTypeToShortStringConverter PokerGameTypeToShortStringConverter = new PokerGameTypeToShortStringConverter();

    /// <summary>
    /// Gets the correct icon for the PokerMaxSeats enum
    /// </summary>
    public static readonly PokerMaxSeatsToIconConverter PokerMaxSeatsToIconConverter = new PokerMaxSeatsToIconConverter();

    /// <summary>
    /// Sets the Tooltip text for the PokerMaxSeats (loads from a resource file)
    /// </summary>
    public static readonly PokerMaxSeatsToTooltipTextConverter PokerMaxSeatsToTooltipTextConverter = new PokerMaxSeatsToTooltipTextConverter();

    /// <summary>
    /// Gets the correct icon for the PokerGameConditions enum
    /// </summary>
    public static readonly PokeGameConditionsToIconConverter PokerGameConditionsToIconConverter = new PokeGameConditionsToIconConverter();

    /// <summary>
    /// Sets the Tooltip text for the PokerGameConditions (loads from a resource file)
    /// </summary>
    public static readonly PokeGameConditionsToTooltipTextConverter PokeGameConditionsToTooltipTextConverter = new PokeGameConditionsToTooltipTextConverter();

    /// <summary>
    /// Converts MoneySystem.Currency to its string representation for display.
    /// </summary>
    public static readonly CurrencyToStringConverter CurrencyToStringConverter = new CurrencyToStringConverter();

    /// <summary>
    /// Converts DateTime to a short date string for table list date text and tooltips.
    /// </summary>
    public static readonly DateTimeShortStringConverter DateTimeShortStringConverter = new DateTimeShortStringConverter();

    /// <summary>
    /// Converts Blind and Ante values like 2000/4000 (200) into a string
    /// </summary>
    public static readonly PokerStakesConverter PokerStakesConverter = new PokerStakesConverter();

    /// <summary>
    /// Converts Blind and Ante values like 2000/4000 (200) into a shorter string for the table type image
    /// </summary>
    public static readonly PokerTitleStakesConverter PokerTitleStakesConverter = new PokerTitleStakesConverter();

    /// <summary>
    /// Converts a MoneySystem.Formatting model via converter parameters.  Converter parameters are one or more of the following keys: Flags, ReplaceSymbol, PaddingPolicy, UseName.
    /// </summary>
    public static readonly FormattingConverter FormattingConverter = new FormattingConverter();

    /// <summary>
    /// Round down decimal to the nearest whole number
    /// </summary>
    public static readonly RoundDecimalZeroConverter RoundDecimalZeroConverter = new RoundDecimalZeroConverter();

    /// <summary>
    /// Round down decimal to 1 decimal point
    /// </summary>
    public static readonly RoundDecimalOneConverter RoundDecimalOneConverter = new RoundDecimalOneConverter();

    /// <summary>
    /// Converts bet/raise amounts (which can be Int64.MaxValue and need to be clamped to the player's remaining chips) into a formatted money amount string
    /// </summary>
    /// <remarks>
    /// This is a two way converter, but only VALUES ARE OUTPUT into the database, and that is assigned to the targetType of the Binding
    /// </remarks>
    public static readonly BetConverter BetConverter = new BetConverter(true);

    /// <summary>
    /// Converts bet/raise amounts without clamping
    /// </summary>
    /// <remarks>
    /// This is a two way converter, but only VALUES ARE OUTPUT into the database, and that is assigned to the targetType of the Binding
    /// </remarks>
    public static readonly BetConverter BetConverterWithoutClamping = new BetConverter(false);

    /// <summary>
    /// Converts Buy-in (double) to a formatted money amount string
    /// </summary>
    public static readonly RoundDecimalTwoConverter RoundDecimalTwoConverter = new RoundDecimalTwoConverter();

    /// <summary>
    /// Converts Buy-in (double) to a formatted money amount string
    /// </summary>
    public static readonly BuyInConverter BuyInConverter = new BuyInConverter();

    /// <summary>
    /// Comvert Entry to icon path is converted to image source
    /// </summary>
    public static readonly EntryToIconPathConverter EntryToIconPathConverter = new EntryToIconPathConverter();

    /// <summary>
    /// If Cost is greater than 0, the image is visible, otherwise hidden
    /// </summary>
    public static readonly EntryToImageVisibilityConverter EntryToImageVisibilityConverter = new EntryToImageVisibilityConverter();

    /// <summary>
    /// Determines if the entry is free or based on a gold card condition, otherwise return monetary entry
    /// </summary>
    public static readonly EntryToStringWithGoldDescriptiontConverter EntryToStringWithGoldDescriptiontConverter = new EntryToStringWithGoldDescriptiontConverter();

    /// <summary>
    /// Converts Hands per Hour to the correct hand path.
    /// </summary>
    public static readonly HandsPerHourToIconPathConverter HandsPerHourToIconPathConverter = new HandsPerHourToIconPathConverter();

    /// <summary>
    /// Returns Whether the value is between the range of the parameters
    /// </summary>
    public static readonly RangeToBooleanConverter RangeToBooleanConverter = new RangeToBooleanConverter();

    /// <summary>
    /// Converitng shadow users avatar image to default image based on theme.
    /// </summary>
    public static readonly ClassicThemeShadowAvatarImageConverter ClassicThemeShadowAvatarImageConverter = new ClassicThemeShadowAvatarImageConverter();

    /// <summary>
    /// Converting normal user avatar image to default image based on theme.
    /// </summary>
    public static readonly ClassicThemeAvatarImageConverter ClassicThemeAvatarImageConverter = new ClassicThemeAvatarImageConverter();

    /// <summary>
    /// Converts the Player Note's Flag Image to the correct AssetId
    /// </summary>
    public static readonly NoteFlagToImageAssetIDConverter NoteFlagToImageAssetIDConverter = new NoteFlagToImageAssetIDConverter();

    /// <summary>
    /// Default money formatter; the variants below differ only by the CurrencyFormat passed in, so
    /// pick by how the currency must be shown.
    /// </summary>
    public static readonly MoneyFormatConverter MoneyFormatConverter = new MoneyFormatConverter();
    /// <summary>
    /// Follows the user's chosen currency display through CurrencyFormat.Default.
    /// </summary>
    public static readonly MoneyFormatConverter UserSettingsMoneyFormatConverter = new MoneyFormatConverter(CurrencyFormat.Default);
    /// <summary>
    /// Forces native currency and appends the currency code, for places where the currency must be
    /// unambiguous.
    /// </summary>
    public static readonly MoneyFormatConverter ForceNativeWithCodeMoneyFormatConverter = new MoneyFormatConverter(CurrencyFormat.ForceNativeWithCode);
    /// <summary>
    /// Forces native currency without the code.
    /// </summary>
    public static readonly MoneyFormatConverter ForceNativeMoneyFormatConverter = new MoneyFormatConverter(CurrencyFormat.ForceNative);

    /// <summary>
    /// Converters for seat state, cards and decimal amounts used by the table views.
    /// </summary>
    public static readonly DecimalMoneyFormatConverter DecimalMoneyFormatConverter = new DecimalMoneyFormatConverter();
    public static readonly PokerSeatStateFormatConverter PokerSeatStateFormatConverter = new PokerSeatStateFormatConverter();
    public static readonly CardImageConverter CardImageConverter = new CardImageConverter();

    /// <summary>
    /// Tournament, timing and tree-indent converters used by lobby lists and detail panels.
    /// </summary>
    public static readonly TournamentEntryConverter TournamentEntryConverter = new TournamentEntryConverter();
    public static readonly SecToMinSecConverter SecToMinSecConverter = new SecToMinSecConverter();
    public static readonly TimeSpanToStringConverter TimeSpanToStringConverter = new TimeSpanToStringConverter();
    public static readonly IntToBoolConverter IntToBoolConverter = new IntToBoolConverter();
    public static readonly LevelToIndentConverter LevelToIndentConverter = new LevelToIndentConverter();
    public static readonly CanExpandConverter CanExpandConverter = new CanExpandConverter();
    /// <summary>
    /// Gold card, pot and loading-state formatters for lobby detail panels.
    /// </summary>
    public static readonly GoldCardOddsConverter GoldCardOddsConverter = new GoldCardOddsConverter();
    public static readonly DecimalToLoadingConverter DecimalToLoadingConverter = new DecimalToLoadingConverter();
    public static readonly InfoContentToBoolConverter InfoContentToBoolConverter = new InfoContentToBoolConverter();
    public static readonly UriSourceToBoolConverter UriSourceToBoolConverter = new UriSourceToBoolConverter();
    public static readonly GoldCardExchangeDecimalMoneyFormatConverter GoldCardExchangeDecimalMoneyFormatConverter = new GoldCardExchangeDecimalMoneyFormatConverter();
    public static readonly AveragePotDecimalMoneyFormatConverter AveragePotDecimalMoneyFormatConverter = new AveragePotDecimalMoneyFormatConverter();
    public static readonly AveragePotMultiFormatConverter AveragePotMultiFormatConverter = new AveragePotMultiFormatConverter();

    /// <summary>
    /// Converts a PlayerStatus.
    /// </summary>
    public static readonly PlayerStatusConverter PlayerStatusConverter = new PlayerStatusConverter();
    /// <summary>
    /// Same converter as PlayerStatusConverter but returns Visibility, collapsing instead of hiding
    /// when the status check is false.
    /// </summary>
    public static readonly PlayerStatusConverter PlayerStatusToCollapsedVisibilityConverter = new PlayerStatusConverter()
      {IsToVisibility = true, FalseVisibility = Visibility.Collapsed};

    /// <summary>
    /// Converts a theme for display; the instance carries no constructor settings.
    /// </summary>
    public static readonly ThemeNameConverter ThemeNameConverter = new ThemeNameConverter();

    /// <summary>
    /// Compares classic feature enabled and returns Visibility.Collapsed if enabled.
    /// </summary>
    public static readonly FeatureEnabledToCollapsedVisibilityConverter FeatureEnabledToCollapsedVisibilityConverter = new FeatureEnabledToCollapsedVisibilityConverter();

    /// <summary>
    /// Used to scale the value 0-1. Set Converter Parameter to target value. 
    /// </summary>
    public static readonly ScaleValueConverter ScaleValueConverter = new ScaleValueConverter();

    /// <summary>
    /// Converts giventhe classic width of a window, returns -1 to indicate stretch IFF hidef flag is true
    /// </summary>
    public static readonly WidthConverter WidthConverter = new WidthConverter();

    /// <summary>
    /// Returns correct currency symbol.
    /// </summary>
    public static readonly CurrencySymbolConverter CurrencySymbolConverter = new CurrencySymbolConverter();

    /// <summary>
    /// Use this converter to return a two diffrent object for given boolean statement. Use { Binding IsMyAccount, Converter={StaticResource BoolToConverterParameterConverter}, ConverterParameter='TextBox,Label'}" string here. 
    /// </summary>
    public static readonly BoolToConverterParameterConverter BoolToConverterParameterConverter = new BoolToConverterParameterConverter();

    /// <summary>
    /// Converts the max seats of a table converter paramerter, and view size to the possition of the first seat.
    /// </summary>
    public static readonly MaxSeatsAndViewModeToHorizontalOffsetConverter MaxSeatsAndViewModeToHorizontalOffsetConverter = new MaxSeatsAndViewModeToHorizontalOffsetConverter();
  }
}
