/*
 * Exposes general client preferences as typed properties over a GameOptionsProfile, with every key
 * filed under the category CAT. Each getter calls the profile's Get with the category, a key
 * constant and, for most options, a fallback value. Each setter calls Set with the same key and
 * the current ApplyToAll flag. The instance holds no option values itself: reads and writes go
 * straight through to the profile passed to the constructor, so any other object using that
 * profile sees the same entries. The font setters also raise a change event after storing.
 */
using System;
using System.Windows.Media;

namespace TORRILOR.Game.Common
{
    public class GeneralOptions
    {
        /// <summary>
        /// Category passed to every Get and Set in this class. Changing its value moves all general
        /// options to a new category, so values saved under the old one would no longer be read
        /// back by these getters.
        /// </summary>
        public const string CAT = "GeneralOptions";
        /// <summary>
        /// The key string values, not the constant names, are what the profile stores. Renaming a
        /// constant is harmless, but editing its string value detaches any previously saved
        /// setting. The constants are public, so other code can address the same entries directly.
        /// </summary>
        public const string OPT_PREFERREDLANGUAGE = "PreferredLanguage";
        public const string OPT_DISPLAYCURRENCY = "DisplayCurrency";
        public const string OPT_DISPLAYCONVERSION = "DisplayConversion";
        public const string OPT_ISCURRENCYNATIVEMODE = "IsCurrencyNativeMode";
        public const string OPT_TIMEFORMAT = "TimeFormat";
        public const string OPT_MINIMIZELOBBY_ON_GAME_OPEN = "MinimizeLobby";
        public const string OPT_AUTOFOCUS = "AutoFocus";
        public const string OPT_ALWAYS_OPEN_SMALLEST_WINDOW = "AlwaysOpenSmallestWindow";
        public const string OPT_FONTSIZE = "FontSize";
        public const string OPT_FONTFAMILY = "FontFamily";
        public const string OPT_GLOBALCHATENABLED = "GlobalChatEnabled";

        public const string OPT_ASSETDIR = "AssetDir";
        public const string OPT_LOADASSETFROMDIR = "EnableLoadAssetsFromDir";
        public const string OPT_REMOTESTORAGE = "EnableRemoteStorage";
        public const string OPT_LOCALSTORAGE = "EnableLocalStorage";
        /// <summary>
        /// This key backs the LastUsedEnvironment property below and stores a TORRILOREnvironment
        /// value.
        /// </summary>
        public const string OPT_DEFAULTTOSTAGING = "DefaultToStaging";
        public const string OPT_DEFAULTSKINID = "DefaultSkinId";
        public const string OPT_MONITORASSETCHANGES = "MonitorAssetChanges";

        public const string OPT_DEFAULTTHEME_CASHGAMES = "DefaultThemeCashGames";
        public const string OPT_DEFAULTTHEME_SITNGO = "DefaultThemeSitnGo";
        public const string OPT_DEFAULTTHEME_TOURNAMENTS = "DefaultThemeTournaments";
        public const string OPT_DEFAULTTHEME_PLAYMONEY = "DefaultThemePlayMoney";

        public const string OPT_CARDDECK = "CardDeck";

        // PlayerStats
        public const string OPT_PLAYERSTATS_EVENTTYPE = "EventType";
        public const string OPT_PLAYERSTATS_GAMETYPE = "GameType";
        public const string OPT_PLAYERSTATS_RINGCURRENCYTYPE = "RingCurrencyType";
        public const string OPT_PLAYERSTATS_TOURCURRENCYTYPE = "TourCurrencyType";
        public const string OPT_PLAYERSTATS_LIMITTYPE = "LimitType";
        public const string OPT_PLAYERSTATS_MAXPLAYERSTYPE = "MaxPlayersType";
        public const string OPT_PLAYERSTATS_LESSINFOBUTTON = "LessInfoButton";

        /// <summary>
        /// First of two parallel sets of six seat-position flags, with suffixes 1 and 2. Each flag
        /// has its own key and defaults to true when unset.
        /// </summary>
        public const string OPT_PLAYERSTATS_EARLYCHECKBOX1 = "EarlyCheckBox1";
        public const string OPT_PLAYERSTATS_LATECHECKBOX1 = "LateCheckBox1";
        public const string OPT_PLAYERSTATS_CUTOFFCHECKBOX1 = "CutoffCheckBox1";
        public const string OPT_PLAYERSTATS_DEALERCHECKBOX1 = "DealerCheckBox1";
        public const string OPT_PLAYERSTATS_SMALLBLINDCHECKBOX1 = "SmallBlindCheckBox1";
        public const string OPT_PLAYERSTATS_BIGBLINDCHECKBOX1 = "BigBlindCheckBox1";

        public const string OPT_PLAYERSTATS_EARLYCHECKBOX2 = "EarlyCheckBox2";
        public const string OPT_PLAYERSTATS_LATECHECKBOX2 = "LateCheckBox2";
        public const string OPT_PLAYERSTATS_CUTOFFCHECKBOX2 = "CutoffCheckBox2";
        public const string OPT_PLAYERSTATS_DEALERCHECKBOX2 = "DealerCheckBox2";
        public const string OPT_PLAYERSTATS_SMALLBLINDCHECKBOX2 = "SmallBlindCheckBox2";
        public const string OPT_PLAYERSTATS_BIGBLINDCHECKBOX2 = "BigBlindCheckBox2";

        public const string OPT_PLAYERSTATS_ROUNDSHAW = "RoundShaw";
        public const string OPT_PLAYERSTATS_WINFILTERSHAW = "WinFilterShaw";
        public const string OPT_PLAYERSTATS_LASTTIPLINE = "LastTipLine";
        public const string OPT_PLAYERSTATS_DONSHOWTIPSDLG = "DonShowTipsDlg";

        // Labels
        public const string OPT_NOTETAB_LABEL_HOT = "NoteTabLabelHot";
        public const string OPT_NOTETAB_LABEL_VERYGOOD = "NoteTabLabelVeryGood";
        public const string OPT_NOTETAB_LABEL_GOOD = "NoteTabLabelGood";
        public const string OPT_NOTETAB_LABEL_FAIR = "NoteTabLabelFair";
        public const string OPT_NOTETAB_LABEL_TIGHT = "NoteTabLabelTight";
        public const string OPT_NOTETAB_LABEL_EASYMONEY = "NoteTabLabelEasyMoney";
        public const string OPT_NOTETAB_LABEL_UNKNOWN = "NoteTabLabelUnknown";

        /// <summary>
        /// Backing store for every property. It must be non-null: the constructor stores it without
        /// a check, and the first property access dereferences it.
        /// </summary>
        GameOptionsProfile m_Mgr;
        /// <summary>
        /// Passed as the last argument of every Set call. It starts true, and changing it through
        /// ApplyToAll affects only writes made afterwards, never values already stored.
        /// </summary>
        bool m_bApplyToAll;

        public GeneralOptions( GameOptionsProfile mgr )
        {
            m_Mgr = mgr;
            m_bApplyToAll = true;
        }

        public bool ApplyToAll
        {
            get { return m_bApplyToAll; }
            set { m_bApplyToAll = value; }
        }

        public string PreferredLanguage
        {
            // Passes no fallback, so the result for an unset key is whatever the profile's
            // two-argument Get returns.
            get { return m_Mgr.Get<string>( CAT, OPT_PREFERREDLANGUAGE ); }
            set { m_Mgr.Set<string>( CAT, OPT_PREFERREDLANGUAGE, value, m_bApplyToAll ); }
        }

        public CurrencyCode DisplayCurrency
        {
            // Falls back to CurrencyCode.Unknown when nothing is stored, so callers see an
            // explicit "not chosen" value rather than a real currency.
            get { return m_Mgr.Get<CurrencyCode>( CAT, OPT_DISPLAYCURRENCY, CurrencyCode.Unknown ); }
            set { m_Mgr.Set<CurrencyCode>( CAT, OPT_DISPLAYCURRENCY, value, m_bApplyToAll ); }
        }

        public bool DisplayConversion
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_DISPLAYCONVERSION, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_DISPLAYCONVERSION, value, m_bApplyToAll ); }
        }

        public bool IsCurrencyNativeMode
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ISCURRENCYNATIVEMODE, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ISCURRENCYNATIVEMODE, value, m_bApplyToAll ); }
        }
        public TimeFormat TimeFormat
        {
            get { return m_Mgr.Get<TimeFormat>( CAT, OPT_TIMEFORMAT, TORRILOR.Game.Common.TimeFormat.none ); }
            set { m_Mgr.Set<TimeFormat>( CAT, OPT_TIMEFORMAT, value, m_bApplyToAll ); }
        }

        public bool MinimizeLobbyOnGameOpen
        {
            // Like PreferredLanguage, this uses the two-argument Get, unlike the neighbouring
            // boolean options, which all pass an explicit fallback.
            get { return m_Mgr.Get<bool>( CAT, OPT_MINIMIZELOBBY_ON_GAME_OPEN ); }
            set { m_Mgr.Set<bool>( CAT, OPT_MINIMIZELOBBY_ON_GAME_OPEN, value, m_bApplyToAll ); }
        }

        public bool AutoFocusOnActionRequired
        {
            // Defaults to true when unset, whereas most other booleans in this group default to
            // false.
            get { return m_Mgr.Get<bool>( CAT, OPT_AUTOFOCUS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_AUTOFOCUS, value, m_bApplyToAll ); }
        }

        public bool AlwaysOpenSmallestWindow
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ALWAYS_OPEN_SMALLEST_WINDOW, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ALWAYS_OPEN_SMALLEST_WINDOW, value, m_bApplyToAll ); }
        }
       

        public string FontFamily
        {
            get
            {
                return "Verdana";
            }
            // Stores the value first, then raises FontFamilyChanged with a null sender and
            // EventArgs.Empty. There is no comparison with the previous value, so assigning the
            // same name still notifies every handler.
            set
            {
                m_Mgr.Set<string>( CAT, OPT_FONTFAMILY, value, m_bApplyToAll );
                if ( FontFamilyChanged != null )
                    FontFamilyChanged( null, EventArgs.Empty );
            }
        }
        /// <summary>
        /// Handlers receive no value in the event arguments and must read the options again to
        /// learn what changed.
        /// </summary>
        public event EventHandler FontFamilyChanged;

        public FontSize FontSize
        {
            get { return m_Mgr.Get<FontSize>( CAT, OPT_FONTSIZE, TORRILOR.Game.Common.FontSize.Normal ); }
            // Same order as the FontFamily setter: Set runs first, so a handler that reads
            // FontSize gets the new value. The event fires on every assignment, changed or not.
            set
            {
                m_Mgr.Set<FontSize>( CAT, OPT_FONTSIZE, value, m_bApplyToAll );
                if ( FontSizeChanged != null )
                    FontSizeChanged( null, EventArgs.Empty );
            }
        }
        public event EventHandler FontSizeChanged;

        /// <summary>
        /// Defaults to true when unset.
        /// </summary>
        public bool GlobalChatEnabled
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_GLOBALCHATENABLED, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_GLOBALCHATENABLED, value, m_bApplyToAll ); }
        }

        /// <summary>
        /// Each theme option falls back to string.Empty, so an unset theme reads as an empty string
        /// rather than null.
        /// </summary>
        public string DefaultThemeCashGames
        {
            get { return m_Mgr.Get<string>( CAT, OPT_DEFAULTTHEME_CASHGAMES, string.Empty ); }
            set { m_Mgr.Set<string>( CAT, OPT_DEFAULTTHEME_CASHGAMES, value, m_bApplyToAll ); }
        }



        public string DefaultThemeSitnGo
        {
            get { return m_Mgr.Get<string>( CAT, OPT_DEFAULTTHEME_SITNGO, string.Empty ); }
            set { m_Mgr.Set<string>( CAT, OPT_DEFAULTTHEME_SITNGO, value, m_bApplyToAll ); }
        }

        public string DefaultThemeTournaments
        {
            get { return m_Mgr.Get<string>( CAT, OPT_DEFAULTTHEME_TOURNAMENTS, string.Empty ); }
            set { m_Mgr.Set<string>( CAT, OPT_DEFAULTTHEME_TOURNAMENTS, value, m_bApplyToAll ); }
        }

        public string DefaultThemePlayMoney
        {
            get { return m_Mgr.Get<string>( CAT, OPT_DEFAULTTHEME_PLAYMONEY, string.Empty ); }
            set { m_Mgr.Set<string>( CAT, OPT_DEFAULTTHEME_PLAYMONEY, value, m_bApplyToAll ); }
        }

        #region Player Stats Options

        /// <summary>
        /// The player stats selectors are stored as plain ints with fallback 0. No range check
        /// happens here, so any int round-trips unchanged.
        /// </summary>
        public int PlayerStatsEventType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_EVENTTYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_EVENTTYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsGameType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_GAMETYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_GAMETYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsRingCurrencyType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_RINGCURRENCYTYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_RINGCURRENCYTYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsTourCurrencyType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_TOURCURRENCYTYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_TOURCURRENCYTYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsLimitType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_LIMITTYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_LIMITTYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsMaxPlayersType
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_MAXPLAYERSTYPE, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_MAXPLAYERSTYPE, value, m_bApplyToAll ); }
        }

        public int PlayerStatsRoundShaw
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_ROUNDSHAW, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_ROUNDSHAW, value, m_bApplyToAll ); }
        }

        public int PlayerStatsWinFilterShaw
        {
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_WINFILTERSHAW, 0 ); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_WINFILTERSHAW, value, m_bApplyToAll ); }
        }

        /// <summary>
        /// This flag and all twelve seat-position checkboxes below default to true.
        /// </summary>
        public bool PlayerStatsLessInfoButton
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_LESSINFOBUTTON, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_LESSINFOBUTTON, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsEarlyCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_EARLYCHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_EARLYCHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsLateCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_LATECHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_LATECHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsCutoffCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_CUTOFFCHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_CUTOFFCHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsDealerCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_DEALERCHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_DEALERCHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsSmallBlindCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_SMALLBLINDCHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_SMALLBLINDCHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsBigBlindCheckBox1
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_BIGBLINDCHECKBOX1, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_BIGBLINDCHECKBOX1, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsEarlyCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_EARLYCHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_EARLYCHECKBOX2, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsLateCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_LATECHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_LATECHECKBOX2, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsCutoffCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_CUTOFFCHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_CUTOFFCHECKBOX2, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsDealerCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_DEALERCHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_DEALERCHECKBOX2, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsSmallBlindCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_SMALLBLINDCHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_SMALLBLINDCHECKBOX2, value, m_bApplyToAll ); }
        }

        public bool PlayerStatsBigBlindCheckBox2
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_BIGBLINDCHECKBOX2, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_BIGBLINDCHECKBOX2, value, m_bApplyToAll ); }
        }

        public int PlayerStatsLastTipLine
        {
            // The fallback is -1 rather than 0, so a never-set value can be told apart from a
            // stored 0.
            get { return m_Mgr.Get<int>( CAT, OPT_PLAYERSTATS_LASTTIPLINE, -1); }
            set { m_Mgr.Set<int>( CAT, OPT_PLAYERSTATS_LASTTIPLINE, value, m_bApplyToAll ); }
        }

        public bool PlayerStatDonShowTipsDlg
        {
            // Defaults to false, so the tips dialog state is off until it is explicitly written.
            get { return m_Mgr.Get<bool>( CAT, OPT_PLAYERSTATS_DONSHOWTIPSDLG, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_PLAYERSTATS_DONSHOWTIPSDLG, value, m_bApplyToAll ); }
        }

        #endregion

        #region Notes User Label Options

        public string NoteTabLabelHot
        {
            // Each label falls back to a string from the Translations class, which is evaluated on
            // every read that finds no stored value. Once a setter writes a label, the stored
            // string is returned instead.
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_HOT, TORRILOR.Localization.Translations.DefaultUserLabel_Hot ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_HOT, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelVeryGood
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_VERYGOOD, TORRILOR.Localization.Translations.DefaultUserLabel_VeryGood ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_VERYGOOD, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelGood
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_GOOD, TORRILOR.Localization.Translations.DefaultUserLabel_Good ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_GOOD, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelFair
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_FAIR, TORRILOR.Localization.Translations.DefaultUserLabel_Fair ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_FAIR, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelTight
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_TIGHT, TORRILOR.Localization.Translations.DefaultUserLabel_Tight ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_TIGHT, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelEasyMoney
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_EASYMONEY, TORRILOR.Localization.Translations.DefaultUserLabel_EasyMoney ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_EASYMONEY, value, m_bApplyToAll ); }
        }

        public string NoteTabLabelUnknown
        {
            get { return m_Mgr.Get<string>( CAT, OPT_NOTETAB_LABEL_UNKNOWN, TORRILOR.Localization.Translations.DefaultUserLabel_Unknown ); }
            set { m_Mgr.Set<string>( CAT, OPT_NOTETAB_LABEL_UNKNOWN, value, m_bApplyToAll ); }
        }

        #endregion

        public string DefaultCardDeck
        {
            // Falls back to the literal "Normal" when no deck has been chosen.
            get { return m_Mgr.Get<string>( CAT, OPT_CARDDECK, "Normal" ); }
            set { m_Mgr.Set<string>( CAT, OPT_CARDDECK, value, m_bApplyToAll ); }
        }

        public bool EnableLocalStorage
        {
            // Both storage toggles default to true, while the two asset-directory flags that
            // follow default to false.
            get { return m_Mgr.Get<bool>( CAT, OPT_LOCALSTORAGE, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_LOCALSTORAGE, value, m_bApplyToAll ); }
        }

        public bool EnableRemoteStorage
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_REMOTESTORAGE, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_REMOTESTORAGE, value, m_bApplyToAll ); }
        }

        public bool EnableLoadAssetsFromDirectory
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_LOADASSETFROMDIR, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_LOADASSETFROMDIR, value, m_bApplyToAll ); }
        }

        public bool EnableMonitorAssetChanges
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_MONITORASSETCHANGES, false ); }
            set { m_Mgr.Set<bool>( CAT, OPT_MONITORASSETCHANGES, value, m_bApplyToAll ); }
        }

        public string AssetDirectory
        {
            // Falls back to a fixed absolute path literal, which is returned as-is when no
            // directory has been stored.
            get { return m_Mgr.Get<string>( CAT, OPT_ASSETDIR, "c:\\dev\\Maple Client 2\\skins" ); }
            set { m_Mgr.Set<string>( CAT, OPT_ASSETDIR, value, m_bApplyToAll ); }
        }

        // Persists between game restarts
        public TORRILOREnvironment LastUsedEnvironment
        {
            // Uses the OPT_DEFAULTTOSTAGING key and falls back to TORRILOREnvironment.QA when
            // nothing is stored.
            get { return m_Mgr.Get<TORRILOREnvironment>( CAT, OPT_DEFAULTTOSTAGING, TORRILOREnvironment.QA ); }
            set { m_Mgr.Set<TORRILOREnvironment>( CAT, OPT_DEFAULTTOSTAGING, value, m_bApplyToAll ); }
        }

        // Persists between game restarts
        public string LastUsedSkinId
        {
            // Falls back to a fixed skin id string when nothing is stored.
            get { return m_Mgr.Get<string>( CAT, OPT_DEFAULTSKINID, "Maple" ); }
            set { m_Mgr.Set<string>( CAT, OPT_DEFAULTSKINID, value, m_bApplyToAll ); }
        }       

        public bool HideMar2011Promotion
        {
            // The key is written inline in both accessors rather than as an OPT_ constant, so the
            // two strings must be kept identical. Outside code also cannot refer to this key
            // through a constant.
            get { return m_Mgr.Get<bool>( CAT, "MAR2011PROMO", false ); }
            set { m_Mgr.Set<bool>( CAT, "MAR2011PROMO", value, m_bApplyToAll ); }
        }

    }
}
