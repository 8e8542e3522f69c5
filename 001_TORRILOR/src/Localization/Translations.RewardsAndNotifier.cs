/*
 * Supplies the display text for the notifier, a promotional message, the Fpp pages, the gold card
 * and gold chip pages, the help pages, the loyalty level pages and the pending bonus pages, as
 * static read-only string properties on Translations. Each getter passes exactly one TranslationId
 * member to Translate and returns the result unchanged. Nothing is cached, formatted or replaced
 * on the way, so every read is a fresh lookup. No property holds state, so they can be read in any
 * order and as often as needed. Choosing between alternative wordings, and joining texts that are
 * split into parts, is left to the caller.
 */
namespace TORRILOR.Localization
{
    public static partial class Translations
    {	
        /// <summary>
        /// The fifteen notifier filter labels, from here down to the turbo label, are independent
        /// lookups. None of them reads another, so their order in this file has no effect and can
        /// be rearranged freely.
        /// </summary>
        public static string NotifierFilters_FreerollTournaments
		{
            // Every getter in this file uses this same shape: the property name is spelled exactly
            // like the TranslationId member it passes. To add a text, add the enum member and a
            // matching getter. Renaming only the enum member stops this file from compiling.
            // Renaming only the property breaks every caller that reads it. Translations is static
            // and Translate is called unqualified, so the call resolves to a static member of
            // Translations. Because the value is not stored here, each read returns whatever
            // Translate yields for this id at that moment.
            get { return Translate(TranslationId.NotifierFilters_FreerollTournaments); }
        }

        public static string NotifierFilters_FreezeoutTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_FreezeoutTournaments); }
        }

        public static string NotifierFilters_DrariRos
		{
            get { return Translate(TranslationId.NotifierFilters_DrariRos); }
        }

        public static string NotifierFilters_LoyaltyLevels
		{
            get { return Translate(TranslationId.NotifierFilters_LoyaltyLevels); }
        }

        public static string NotifierFilters_LoginNotifications
		{
            get { return Translate(TranslationId.NotifierFilters_LoginNotifications); }
        }

        public static string NotifierFilters_TournamentsWithRebuysAndAddons
		{
            get { return Translate(TranslationId.NotifierFilters_TournamentsWithRebuysAndAddons); }
        }

        public static string NotifierFilters_SatelliteTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_SatelliteTournaments); }
        }

        public static string NotifierFilters_ScheduledTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_ScheduledTournaments); }
        }

        public static string NotifierFilters_ShootoutTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_ShootoutTournaments); }
        }

        /// <summary>
        /// The similarly priced label and the four price-band labels below it are looked up by id
        /// alone. The amounts that appear in the band names are never compared or used as numbers
        /// here. Changing a band's limits means changing its translated text and the code that
        /// picks the label, not these getters.
        /// </summary>
        public static string NotifierFilters_SimilarlyPricedTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_SimilarlyPricedTournaments); }
        }

        /// <summary>
        /// The band names describe under 15, 15 to 29, 30 to 49 and greater than 49. Each band is a
        /// separate TranslationId member, so adding a fifth band needs a new enum member and a new
        /// getter, not a change to these four.
        /// </summary>
        public static string NotifierFilters_TournamentsUnder15
		{
            get { return Translate(TranslationId.NotifierFilters_TournamentsUnder15); }
        }

        public static string NotifierFilters_TournamentsBetween15and29
		{
            get { return Translate(TranslationId.NotifierFilters_TournamentsBetween15and29); }
        }

        public static string NotifierFilters_TournamentsBetween30and49
		{
            get { return Translate(TranslationId.NotifierFilters_TournamentsBetween30and49); }
        }

        public static string NotifierFilters_TournamentsGreaterThan49
		{
            get { return Translate(TranslationId.NotifierFilters_TournamentsGreaterThan49); }
        }

        public static string NotifierFilters_TurboTournaments
		{
            get { return Translate(TranslationId.NotifierFilters_TurboTournaments); }
        }

        /// <summary>
        /// The two notifier error texts are only strings. Nothing here tests whether the condition
        /// in the name holds, and nothing here raises or shows an error. The caller decides when to
        /// use them.
        /// </summary>
        public static string NotifierErrorMessage_NotInstalled
		{
            get { return Translate(TranslationId.NotifierErrorMessage_NotInstalled); }
        }

        public static string NotifierErrorMessage_ClientStillRunning
		{
            get { return Translate(TranslationId.NotifierErrorMessage_ClientStillRunning); }
        }

        /// <summary>
        /// Both menu item names are spelled with ManuItem, and that spelling matches their
        /// TranslationId members exactly. A search for MenuItem finds the hide menu item further
        /// down but not these two.
        /// </summary>
        public static string NotifierViews_DetailsManuItem
		{
            get { return Translate(TranslationId.NotifierViews_DetailsManuItem); }
        }

        public static string NotifierViews_RemoveManuItem
		{
            get { return Translate(TranslationId.NotifierViews_RemoveManuItem); }
        }

        /// <summary>
        /// The starting soon text and the five fixed-interval texts below it are separate ids. No
        /// time arithmetic happens here, so which text is shown for a given start time is decided
        /// entirely by the caller. Adding an interval, such as five minutes, needs both a new id
        /// and a new getter.
        /// </summary>
        public static string NotifierViews_StartingSoon
		{
            get { return Translate(TranslationId.NotifierViews_StartingSoon); }
        }

        public static string NotifierViews_StartingInThreeHours
		{
            get { return Translate(TranslationId.NotifierViews_StartingInThreeHours); }
        }

        public static string NotifierViews_StartingInOneHour
		{
            get { return Translate(TranslationId.NotifierViews_StartingInOneHour); }
        }

        public static string NotifierViews_StartingInThirtyMinutes
		{
            get { return Translate(TranslationId.NotifierViews_StartingInThirtyMinutes); }
        }

        public static string NotifierViews_StartingInFifteenMinutes
		{
            get { return Translate(TranslationId.NotifierViews_StartingInFifteenMinutes); }
        }

        public static string NotifierViews_StartingNow
		{
            get { return Translate(TranslationId.NotifierViews_StartingNow); }
        }

        /// <summary>
        /// The hide button text and the hide menu item are separate ids, so the button and the menu
        /// entry can carry different wording even though both name the hide action.
        /// </summary>
        public static string NotifierViews_HideButtonText
		{
            get { return Translate(TranslationId.NotifierViews_HideButtonText); }
        }

        public static string NotifierViews_HideMenuItem
		{
            get { return Translate(TranslationId.NotifierViews_HideMenuItem); }
        }

        /// <summary>
        /// The details and calendar hyperlink getters return only link text. No address or target
        /// is produced here.
        /// </summary>
        public static string NotifierViews_DetailsHyperlink
		{
            get { return Translate(TranslationId.NotifierViews_DetailsHyperlink); }
        }

        public static string NotifierViews_CalendarHyperlink
		{
            get { return Translate(TranslationId.NotifierViews_CalendarHyperlink); }
        }

        /// <summary>
        /// The day, week and month calendar headers are three independent lookups. Switching
        /// between them is the caller's choice and does not go through this class.
        /// </summary>
        public static string NotifierViews_CalendarDayHeader
		{
            get { return Translate(TranslationId.NotifierViews_CalendarDayHeader); }
        }

        public static string NotifierViews_CalendarWeekHeader
		{
            get { return Translate(TranslationId.NotifierViews_CalendarWeekHeader); }
        }

        public static string NotifierViews_CalendarMonthHeader
		{
            get { return Translate(TranslationId.NotifierViews_CalendarMonthHeader); }
        }

        /// <summary>
        /// The three window title getters return only strings. Nothing here opens, names or tracks
        /// a window.
        /// </summary>
        public static string NotifierWindows_CalendarWndTitle
		{
            get { return Translate(TranslationId.NotifierWindows_CalendarWndTitle); }
        }

        public static string NotifierWindows_NotificationsWndTitle
		{
            get { return Translate(TranslationId.NotifierWindows_NotificationsWndTitle); }
        }

        public static string NotifierWindows_NotifierOptionsWndTitle
		{
            get { return Translate(TranslationId.NotifierWindows_NotifierOptionsWndTitle); }
        }

        /// <summary>
        /// The currently hiding, clear all and clear selected texts are plain labels. No list is
        /// cleared or inspected by this code.
        /// </summary>
        public static string NotifierWindows_CurrentlyHiding
		{
            get { return Translate(TranslationId.NotifierWindows_CurrentlyHiding); }
        }

        public static string NotifierWindows_ClearAll
		{
            get { return Translate(TranslationId.NotifierWindows_ClearAll); }
        }

        public static string NotifierWindows_ClearSelected
		{
            get { return Translate(TranslationId.NotifierWindows_ClearSelected); }
        }

        /// <summary>
        /// The two option labels return only their wording. Nothing here reads or changes the
        /// startup setting or the shutdown behaviour they describe.
        /// </summary>
        public static string NotifierWindows_StartOnWindowsStartup
		{
            get { return Translate(TranslationId.NotifierWindows_StartOnWindowsStartup); }
        }

        public static string NotifierWindows_ShutDownWhenClientCloses
		{
            get { return Translate(TranslationId.NotifierWindows_ShutDownWhenClientCloses); }
        }

        /// <summary>
        /// The five tray menu labels, down to the exit label, are independent lookups with no order
        /// dependency.
        /// </summary>
        public static string NotifierTray_ViewOptions
		{
            get { return Translate(TranslationId.NotifierTray_ViewOptions); }
        }

        public static string NotifierTray_ViewNotifications
		{
            get { return Translate(TranslationId.NotifierTray_ViewNotifications); }
        }

        public static string NotifierTray_ViewCalendar
		{
            get { return Translate(TranslationId.NotifierTray_ViewCalendar); }
        }

        public static string NotifierTray_OpenClient
		{
            get { return Translate(TranslationId.NotifierTray_OpenClient); }
        }

        public static string NotifierTray_Exit
		{
            get { return Translate(TranslationId.NotifierTray_Exit); }
        }

        public static string NotifierXXXXX_
		{
            get { return Translate(TranslationId.NotifierXXXXX_); }
        }

        /// <summary>
        /// The promotional title, details toggle, opt-out checkbox and content are five separate
        /// ids. The show and hide details texts are distinct, so a toggle can swap one for the
        /// other on each click without any text being built here.
        /// </summary>
        public static string Oct2010Promo_Title
		{
            get { return Translate(TranslationId.Oct2010Promo_Title); }
        }

        public static string Oct2010Promo_ShowDetails
		{
            get { return Translate(TranslationId.Oct2010Promo_ShowDetails); }
        }

        public static string Oct2010Promo_HideDetails
		{
            get { return Translate(TranslationId.Oct2010Promo_HideDetails); }
        }

        public static string Oct2010Promo_DoNotShowMessageAgain
		{
            get { return Translate(TranslationId.Oct2010Promo_DoNotShowMessageAgain); }
        }

        /// <summary>
        /// The promotional content comes back as one string. Any markup or line breaks inside it
        /// come from the translation data, not from this getter.
        /// </summary>
        public static string Oct2010Promo_Content
		{
            get { return Translate(TranslationId.Oct2010Promo_Content); }
        }

        /// <summary>
        /// Names here start with both Fpp and FPP. C# names are case-sensitive, so callers must use
        /// the exact casing shown, and a case-sensitive search on one prefix misses the other.
        /// </summary>
        public static string Fpp_RewardsMeters_Title
		{
            get { return Translate(TranslationId.Fpp_RewardsMeters_Title); }
        }

        /// <summary>
        /// The meter graphic text is split into two ids, Text1 and Text2. Each read returns one
        /// piece only; placing or joining the pieces is up to the caller.
        /// </summary>
        public static string FPP_Meter_Graphic_Text1
		{
            get { return Translate(TranslationId.FPP_Meter_Graphic_Text1); }
        }

        public static string FPP_Meter_Graphic_Text2
		{
            get { return Translate(TranslationId.FPP_Meter_Graphic_Text2); }
        }

        /// <summary>
        /// The FppContent getters pair a title with a content text for several topics, for example
        /// the gold chips title with the gold chips content. Each title and its body are separate
        /// lookups, so they can be read and laid out separately.
        /// </summary>
        public static string FppContent_FppRates
		{
            get { return Translate(TranslationId.FppContent_FppRates); }
        }

        public static string FppContent_GoldChipsContent
		{
            get { return Translate(TranslationId.FppContent_GoldChipsContent); }
        }

        public static string FppContent_GoldChipsTitle
		{
            get { return Translate(TranslationId.FppContent_GoldChipsTitle); }
        }

        public static string FppContent_Intro
		{
            get { return Translate(TranslationId.FppContent_Intro); }
        }

        public static string FppContent_LearnMoreButtons
		{
            get { return Translate(TranslationId.FppContent_LearnMoreButtons); }
        }

        public static string FppContent_LoyaltyLevelContent
		{
            get { return Translate(TranslationId.FppContent_LoyaltyLevelContent); }
        }

        public static string FppContent_LoyaltyLevelTitle
		{
            get { return Translate(TranslationId.FppContent_LoyaltyLevelTitle); }
        }

        public static string FppContent_PendingBonusContent
		{
            get { return Translate(TranslationId.FppContent_PendingBonusContent); }
        }

        public static string FppContent_PendingBonusTitle
		{
            get { return Translate(TranslationId.FppContent_PendingBonusTitle); }
        }

        public static string FppContent_RafContent
		{
            get { return Translate(TranslationId.FppContent_RafContent); }
        }

        public static string FppContent_RafTitle
		{
            get { return Translate(TranslationId.FppContent_RafTitle); }
        }

        public static string FppContent_Title
		{
            get { return Translate(TranslationId.FppContent_Title); }
        }

        /// <summary>
        /// The FppHomeContent group holds headings, explanations and calculation texts. Each
        /// calculation text has a second id with a MultiCurrency suffix.
        /// </summary>
        public static string FppHomeContent_FppCalculations
		{
            get { return Translate(TranslationId.FppHomeContent_FppCalculations); }
        }

        public static string FppHomeContent_FppExplanation
		{
            get { return Translate(TranslationId.FppHomeContent_FppExplanation); }
        }

        public static string FppHomeContent_FppIntro
		{
            get { return Translate(TranslationId.FppHomeContent_FppIntro); }
        }

        public static string FppHomeContent_FppTitle
		{
            get { return Translate(TranslationId.FppHomeContent_FppTitle); }
        }

        public static string FppHomeContent_RewardsMeterText
		{
            get { return Translate(TranslationId.FppHomeContent_RewardsMeterText); }
        }

        public static string FppHomeContent_RingGames
		{
            get { return Translate(TranslationId.FppHomeContent_RingGames); }
        }

        /// <summary>
        /// The ring games calculation and its MultiCurrency variant are separate ids. This code
        /// does not choose between them; a caller that needs the multi-currency wording must read
        /// the MultiCurrency property itself.
        /// </summary>
        public static string FppHomeContent_RingGamesCalculation
		{
            get { return Translate(TranslationId.FppHomeContent_RingGamesCalculation); }
        }

        public static string FppHomeContent_RingGamesCalculationMultiCurrency
		{
            get { return Translate(TranslationId.FppHomeContent_RingGamesCalculationMultiCurrency); }
        }

        public static string FppHomeContent_Title
		{
            get { return Translate(TranslationId.FppHomeContent_Title); }
        }

        public static string FppHomeContent_Tournaments
		{
            get { return Translate(TranslationId.FppHomeContent_Tournaments); }
        }

        /// <summary>
        /// The tournaments calculation follows the same split as the ring games calculation above:
        /// a plain id and a MultiCurrency id, with the choice left to the caller.
        /// </summary>
        public static string FppHomeContent_TournamentsCalculation
		{
            get { return Translate(TranslationId.FppHomeContent_TournamentsCalculation); }
        }

        public static string FppHomeContent_TournamentsCalculationMultiCurrency
		{
            get { return Translate(TranslationId.FppHomeContent_TournamentsCalculationMultiCurrency); }
        }

        /// <summary>
        /// The FppPrograms titles are three independent lookups for the program section headings.
        /// </summary>
        public static string FppPrograms_PendingBonus_Title
		{
            get { return Translate(TranslationId.FppPrograms_PendingBonus_Title); }
        }

        public static string FppPrograms_RAF_Title
		{
            get { return Translate(TranslationId.FppPrograms_RAF_Title); }
        }

        public static string FppPrograms_Title
		{
            get { return Translate(TranslationId.FppPrograms_Title); }
        }

        /// <summary>
        /// This name starts with GodCardExchange, while its neighbours start with GoldCardExchange.
        /// A search on the GoldCardExchange prefix will not find it, and callers must use the name
        /// exactly as written.
        /// </summary>
        public static string GodCardExchange_ViewCollectionButton
		{
            get { return Translate(TranslationId.GodCardExchange_ViewCollectionButton); }
        }

        /// <summary>
        /// The GoldCardContent getters supply the intro, the odds title, the body text, a separate
        /// note and the title. The note is its own id, so it can be shown or left out without
        /// touching the main text.
        /// </summary>
        public static string GoldCardContent_Intro
		{
            get { return Translate(TranslationId.GoldCardContent_Intro); }
        }

        public static string GoldCardContent_OddsTitle
		{
            get { return Translate(TranslationId.GoldCardContent_OddsTitle); }
        }

        public static string GoldCardContent_Text
		{
            get { return Translate(TranslationId.GoldCardContent_Text); }
        }

        public static string GoldCardContent_FastFoldemNote
		{
            get { return Translate(TranslationId.GoldCardContent_FastFoldemNote); }
        }

        public static string GoldCardContent_Title
		{
            get { return Translate(TranslationId.GoldCardContent_Title); }
        }

        /// <summary>
        /// The buy and sell button labels, the banner title, the link text and the list headings
        /// are independent. The no-cards text is a separate id, so a caller can swap it in when a
        /// list is empty; this code does no count check.
        /// </summary>
        public static string GoldCardExchange_BuyButton
		{
            get { return Translate(TranslationId.GoldCardExchange_BuyButton); }
        }

        public static string GoldCardExchange_ExchangeBannerTitle
		{
            get { return Translate(TranslationId.GoldCardExchange_ExchangeBannerTitle); }
        }

        public static string GoldCardExchange_ExchangeLink
		{
            get { return Translate(TranslationId.GoldCardExchange_ExchangeLink); }
        }

        public static string GoldCardExchange_LastTrades
		{
            get { return Translate(TranslationId.GoldCardExchange_LastTrades); }
        }

        public static string GoldCardExchange_RecentCards
		{
            get { return Translate(TranslationId.GoldCardExchange_RecentCards); }
        }

        public static string GoldCardExchange_SellButton
		{
            get { return Translate(TranslationId.GoldCardExchange_SellButton); }
        }

        public static string GoldCardExchange_Title
		{
            get { return Translate(TranslationId.GoldCardExchange_Title); }
        }

        public static string GoldCardExchange_NoCards
		{
            get { return Translate(TranslationId.GoldCardExchange_NoCards); }
        }

        /// <summary>
        /// Questions and answers are paired only by their number suffix, and no code here links
        /// them. Answers 2 and 4 exist only as a, b and c pieces with no combined id. Showing a
        /// full answer 2 therefore takes three reads, and this class does not join them. There are
        /// seven question ids and eleven answer ids.
        /// </summary>
        public static string GoldCardFaq_Answer1
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer1); }
        }

        public static string GoldCardFaq_Answer2a
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer2a); }
        }

        public static string GoldCardFaq_Answer2b
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer2b); }
        }

        public static string GoldCardFaq_Answer2c
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer2c); }
        }

        public static string GoldCardFaq_Answer3
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer3); }
        }

        public static string GoldCardFaq_Answer4a
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer4a); }
        }

        public static string GoldCardFaq_Answer4b
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer4b); }
        }

        public static string GoldCardFaq_Answer4c
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer4c); }
        }

        public static string GoldCardFaq_Answer5
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer5); }
        }

        public static string GoldCardFaq_Answer6
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer6); }
        }

        public static string GoldCardFaq_Answer7
		{
            get { return Translate(TranslationId.GoldCardFaq_Answer7); }
        }

        /// <summary>
        /// Question getters run from 1 to 7, with no lettered pieces. Adding a question requires a
        /// matching answer getter, or answer pieces, for the caller to pair it with by number.
        /// </summary>
        public static string GoldCardFaq_Question1
		{
            get { return Translate(TranslationId.GoldCardFaq_Question1); }
        }

        public static string GoldCardFaq_Question2
		{
            get { return Translate(TranslationId.GoldCardFaq_Question2); }
        }

        public static string GoldCardFaq_Question3
		{
            get { return Translate(TranslationId.GoldCardFaq_Question3); }
        }

        public static string GoldCardFaq_Question4
		{
            get { return Translate(TranslationId.GoldCardFaq_Question4); }
        }

        public static string GoldCardFaq_Question5
		{
            get { return Translate(TranslationId.GoldCardFaq_Question5); }
        }

        public static string GoldCardFaq_Question6
		{
            get { return Translate(TranslationId.GoldCardFaq_Question6); }
        }

        public static string GoldCardFaq_Question7
		{
            get { return Translate(TranslationId.GoldCardFaq_Question7); }
        }

        public static string GoldCardFaq_Title
		{
            get { return Translate(TranslationId.GoldCardFaq_Title); }
        }

        /// <summary>
        /// The odds calculator text is a single lookup. Any numbers shown next to it are computed
        /// elsewhere, not here.
        /// </summary>
        public static string GoldCards_OddCalculatorText
		{
            get { return Translate(TranslationId.GoldCards_OddCalculatorText); }
        }

        /// <summary>
        /// The banner texts come in numbered pairs, Description and Description2. The exchange
        /// banner repeats that split, adds its own buy and sell button labels, and adds a footer
        /// and a title.
        /// </summary>
        public static string GoldCardsBanner_Description
		{
            get { return Translate(TranslationId.GoldCardsBanner_Description); }
        }

        public static string GoldCardsBanner_Description2
		{
            get { return Translate(TranslationId.GoldCardsBanner_Description2); }
        }

        public static string GoldCardsBanner_Exchange_Buy_Button
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Buy_Button); }
        }

        public static string GoldCardsBanner_Exchange_Description
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Description); }
        }

        public static string GoldCardsBanner_Exchange_Description2
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Description2); }
        }

        public static string GoldCardsBanner_Exchange_Footer
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Footer); }
        }

        public static string GoldCardsBanner_Exchange_Sell_Button
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Sell_Button); }
        }

        public static string GoldCardsBanner_Exchange_Title
		{
            get { return Translate(TranslationId.GoldCardsBanner_Exchange_Title); }
        }

        public static string GoldCardsBanner_Title
		{
            get { return Translate(TranslationId.GoldCardsBanner_Title); }
        }

        /// <summary>
        /// The exchange text and the FAQ button label are two independent ids.
        /// </summary>
        public static string GoldCardsContent_ExchangeText
		{
            get { return Translate(TranslationId.GoldCardsContent_ExchangeText); }
        }

        public static string GoldCardsContent_FaqButton
		{
            get { return Translate(TranslationId.GoldCardsContent_FaqButton); }
        }

        public static string GoldCardsFaq_SubTitle
		{
            get { return Translate(TranslationId.GoldCardsFaq_SubTitle); }
        }

        /// <summary>
        /// The gold chip balance label and the progress title return only wording. The balance
        /// figure itself is not produced by this code.
        /// </summary>
        public static string GoldChip_Balance
		{
            get { return Translate(TranslationId.GoldChip_Balance); }
        }

        public static string GoldChip_Progress_Title
		{
            get { return Translate(TranslationId.GoldChip_Progress_Title); }
        }

        /// <summary>
        /// The GoldChipContent intro, text and title are three separate lookups for one section.
        /// </summary>
        public static string GoldChipContent_Intro
		{
            get { return Translate(TranslationId.GoldChipContent_Intro); }
        }

        public static string GoldChipContent_Text
		{
            get { return Translate(TranslationId.GoldChipContent_Text); }
        }

        public static string GoldChipContent_Title
		{
            get { return Translate(TranslationId.GoldChipContent_Title); }
        }

        /// <summary>
        /// The help content runs as six numbered heading and text pairs, each pair matched only by
        /// its number. Adding a seventh topic means adding two ids and two getters.
        /// </summary>
        public static string HelpContent_1Heading
		{
            get { return Translate(TranslationId.HelpContent_1Heading); }
        }

        public static string HelpContent_1Text
		{
            get { return Translate(TranslationId.HelpContent_1Text); }
        }

        public static string HelpContent_2Heading
		{
            get { return Translate(TranslationId.HelpContent_2Heading); }
        }

        public static string HelpContent_2Text
		{
            get { return Translate(TranslationId.HelpContent_2Text); }
        }

        public static string HelpContent_3Heading
		{
            get { return Translate(TranslationId.HelpContent_3Heading); }
        }

        public static string HelpContent_3Text
		{
            get { return Translate(TranslationId.HelpContent_3Text); }
        }

        public static string HelpContent_4Heading
		{
            get { return Translate(TranslationId.HelpContent_4Heading); }
        }

        public static string HelpContent_4Text
		{
            get { return Translate(TranslationId.HelpContent_4Text); }
        }

        public static string HelpContent_5Heading
		{
            get { return Translate(TranslationId.HelpContent_5Heading); }
        }

        public static string HelpContent_5Text
		{
            get { return Translate(TranslationId.HelpContent_5Text); }
        }

        public static string HelpContent_6Heading
		{
            get { return Translate(TranslationId.HelpContent_6Heading); }
        }

        public static string HelpContent_6Text
		{
            get { return Translate(TranslationId.HelpContent_6Text); }
        }

        /// <summary>
        /// The help intro, section title and topics title are independent of the numbered pairs
        /// above.
        /// </summary>
        public static string HelpContent_Intro
		{
            get { return Translate(TranslationId.HelpContent_Intro); }
        }

        public static string HelpContent_Title
		{
            get { return Translate(TranslationId.HelpContent_Title); }
        }

        public static string HelpContent_TopicsTitle
		{
            get { return Translate(TranslationId.HelpContent_TopicsTitle); }
        }

        /// <summary>
        /// The help page header is a separate id from the help content title, so the two can
        /// differ.
        /// </summary>
        public static string HelpPage_Header
		{
            get { return Translate(TranslationId.HelpPage_Header); }
        }

        /// <summary>
        /// The home gold chips description is split across several ids: an unnumbered description,
        /// an intro, part one and part two. The unnumbered one is its own id, not a join of the
        /// others, and this class never concatenates them.
        /// </summary>
        public static string Home_GoldChips_Description
		{
            get { return Translate(TranslationId.Home_GoldChips_Description); }
        }

        public static string Home_GoldChips_DescriptionIntro
		{
            get { return Translate(TranslationId.Home_GoldChips_DescriptionIntro); }
        }

        public static string Home_GoldChips_DescriptionPartOne
		{
            get { return Translate(TranslationId.Home_GoldChips_DescriptionPartOne); }
        }

        public static string Home_GoldChips_DescriptionPartTwo
		{
            get { return Translate(TranslationId.Home_GoldChips_DescriptionPartTwo); }
        }

        /// <summary>
        /// The redeeming title and description, and the tournament link text and description, are
        /// separate ids, so heading and body can be read independently.
        /// </summary>
        public static string Home_GoldChips_Redeeming_Description
		{
            get { return Translate(TranslationId.Home_GoldChips_Redeeming_Description); }
        }

        public static string Home_GoldChips_Redeeming_Title
		{
            get { return Translate(TranslationId.Home_GoldChips_Redeeming_Title); }
        }

        public static string Home_GoldChips_Title
		{
            get { return Translate(TranslationId.Home_GoldChips_Title); }
        }

        public static string Home_GoldChips_TournamentLink_Description
		{
            get { return Translate(TranslationId.Home_GoldChips_TournamentLink_Description); }
        }

        public static string Home_GoldChips_TournamentLink_Text
		{
            get { return Translate(TranslationId.Home_GoldChips_TournamentLink_Text); }
        }

        /// <summary>
        /// The home loyalty levels texts use the same intro, part one and part two split as the
        /// gold chips texts above, plus a title.
        /// </summary>
        public static string Home_LoyaltyLevels_DescriptionIntro
		{
            get { return Translate(TranslationId.Home_LoyaltyLevels_DescriptionIntro); }
        }

        public static string Home_LoyaltyLevels_DescriptionPartOne
		{
            get { return Translate(TranslationId.Home_LoyaltyLevels_DescriptionPartOne); }
        }

        public static string Home_LoyaltyLevels_DescriptionPartTwo
		{
            get { return Translate(TranslationId.Home_LoyaltyLevels_DescriptionPartTwo); }
        }

        public static string Home_LoyaltyLevels_Title
		{
            get { return Translate(TranslationId.Home_LoyaltyLevels_Title); }
        }

        /// <summary>
        /// The LevelsCalculator getters supply column headers and labels. No level or point
        /// calculation happens here, and the deadline, prize and reward headers are independent of
        /// one another.
        /// </summary>
        public static string LevelsCalculator_DeadlineColumnHeader
		{
            get { return Translate(TranslationId.LevelsCalculator_DeadlineColumnHeader); }
        }

        public static string LevelsCalculator_FppLabel
		{
            get { return Translate(TranslationId.LevelsCalculator_FppLabel); }
        }

        public static string LevelsCalculator_LevelSelectorLabel
		{
            get { return Translate(TranslationId.LevelsCalculator_LevelSelectorLabel); }
        }

        public static string LevelsCalculator_PrizeColumnHeader
		{
            get { return Translate(TranslationId.LevelsCalculator_PrizeColumnHeader); }
        }

        public static string LevelsCalculator_RewardColumnHeader
		{
            get { return Translate(TranslationId.LevelsCalculator_RewardColumnHeader); }
        }

        public static string LevelsCalculator_TiersLabel
		{
            get { return Translate(TranslationId.LevelsCalculator_TiersLabel); }
        }

        public static string LevelsCalculator_Title
		{
            get { return Translate(TranslationId.LevelsCalculator_Title); }
        }

        /// <summary>
        /// The you need text is returned as a fixed string. Any amount shown with it is not
        /// inserted by this getter.
        /// </summary>
        public static string LevelsCalculator_YouNeed
		{
            get { return Translate(TranslationId.LevelsCalculator_YouNeed); }
        }

        /// <summary>
        /// The loyalty level history button, title and description are three lookups for one view.
        /// </summary>
        public static string LoyaltyLevel_History_Button
		{
            get { return Translate(TranslationId.LoyaltyLevel_History_Button); }
        }

        public static string LoyaltyLevel_History_Title
		{
            get { return Translate(TranslationId.LoyaltyLevel_History_Title); }
        }

        public static string LoyaltyLevel_HistoryDescription
		{
            get { return Translate(TranslationId.LoyaltyLevel_HistoryDescription); }
        }

        /// <summary>
        /// The unnumbered intro description is a distinct id from intro description 1 and 2, not an
        /// alias for either of them.
        /// </summary>
        public static string LoyaltyLevel_IntroDescription
		{
            get { return Translate(TranslationId.LoyaltyLevel_IntroDescription); }
        }

        public static string LoyaltyLevel_IntroDescription1
		{
            get { return Translate(TranslationId.LoyaltyLevel_IntroDescription1); }
        }

        public static string LoyaltyLevel_IntroDescription2
		{
            get { return Translate(TranslationId.LoyaltyLevel_IntroDescription2); }
        }

        public static string LoyaltyLevel_MoreDetails
		{
            get { return Translate(TranslationId.LoyaltyLevel_MoreDetails); }
        }

        public static string LoyaltyLevel_Progress_Title
		{
            get { return Translate(TranslationId.LoyaltyLevel_Progress_Title); }
        }

        public static string LoyaltyLevel_Title
		{
            get { return Translate(TranslationId.LoyaltyLevel_Title); }
        }

        /// <summary>
        /// The three basics texts are numbered pieces with no combined id; a caller that shows all
        /// three must read each one.
        /// </summary>
        public static string LoyaltyLevelContent_Basic1
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_Basic1); }
        }

        public static string LoyaltyLevelContent_Basic2
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_Basic2); }
        }

        public static string LoyaltyLevelContent_Basic3
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_Basic3); }
        }

        public static string LoyaltyLevelContent_Intro
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_Intro); }
        }

        public static string LoyaltyLevelContent_LearnMoreButton
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_LearnMoreButton); }
        }

        public static string LoyaltyLevelContent_TheBasics
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_TheBasics); }
        }

        public static string LoyaltyLevelContent_Title
		{
            get { return Translate(TranslationId.LoyaltyLevelContent_Title); }
        }

        /// <summary>
        /// The date selector label and the six history grid column headers are plain labels. Column
        /// order is set by whoever builds the grid, not by the order of these getters.
        /// </summary>
        public static string LoyaltyLevelHistory_DateSelector
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_DateSelector); }
        }

        public static string LoyaltyLevelHistory_Grid_Amount
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Amount); }
        }

        public static string LoyaltyLevelHistory_Grid_Bonus
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Bonus); }
        }

        public static string LoyaltyLevelHistory_Grid_Complete
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Complete); }
        }

        public static string LoyaltyLevelHistory_Grid_Date
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Date); }
        }

        public static string LoyaltyLevelHistory_Grid_Level
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Level); }
        }

        public static string LoyaltyLevelHistory_Grid_Prize
		{
            get { return Translate(TranslationId.LoyaltyLevelHistory_Grid_Prize); }
        }

        /// <summary>
        /// LoyaltyLevelsHistory_Title and LoyaltyLevel_History_Title pass different TranslationId
        /// members, so reading one never goes through the other's id.
        /// </summary>
        public static string LoyaltyLevelsHistory_Title
		{
            get { return Translate(TranslationId.LoyaltyLevelsHistory_Title); }
        }

        /// <summary>
        /// The summary level and tier labels are two independent lookups.
        /// </summary>
        public static string LoyaltyLevelSummary_Level
		{
            get { return Translate(TranslationId.LoyaltyLevelSummary_Level); }
        }

        public static string LoyaltyLevelSummary_Tier
		{
            get { return Translate(TranslationId.LoyaltyLevelSummary_Tier); }
        }

        /// <summary>
        /// The four image texts for the loyalty levels rewards graphic are separate ids: the
        /// description, the earned tier, the bar and the levels.
        /// </summary>
        public static string Rewards_LoyaltyLevels_ImageDescription
		{
            get { return Translate(TranslationId.Rewards_LoyaltyLevels_ImageDescription); }
        }

        public static string Rewards_LoyaltyLevels_ImageEarnedTier
		{
            get { return Translate(TranslationId.Rewards_LoyaltyLevels_ImageEarnedTier); }
        }

        public static string Rewards_LoyaltyLevels_ImageFppBar
		{
            get { return Translate(TranslationId.Rewards_LoyaltyLevels_ImageFppBar); }
        }

        public static string Rewards_LoyaltyLevels_ImageLevels
		{
            get { return Translate(TranslationId.Rewards_LoyaltyLevels_ImageLevels); }
        }

        /// <summary>
        /// The back button label is a single lookup with no link to any navigation logic here.
        /// </summary>
        public static string Rewards_BackButton
		{
            get { return Translate(TranslationId.Rewards_BackButton); }
        }

        /// <summary>
        /// The pending bonus description has an unnumbered id, a MultiCurrency id, and numbered ids
        /// 2 and 3. Selecting the multi-currency wording, and joining the numbered parts, are both
        /// left to the caller.
        /// </summary>
        public static string PendingBonus_Description
		{
            get { return Translate(TranslationId.PendingBonus_Description); }
        }

		public static string PendingBonus_DescriptionMultiCurrency
		{
			get { return Translate(TranslationId.PendingBonus_DescriptionMultiCurrency); }
		}
		
		public static string PendingBonus_Description2
		{
            get { return Translate(TranslationId.PendingBonus_Description2); }
        }

        public static string PendingBonus_Description3
		{
            get { return Translate(TranslationId.PendingBonus_Description3); }
        }

        /// <summary>
        /// The details and reward balances button labels and their titles are independent lookups.
        /// </summary>
        public static string PendingBonus_Details_Button
		{
            get { return Translate(TranslationId.PendingBonus_Details_Button); }
        }

        public static string PendingBonus_Details_RewardBalances_Description
		{
            get { return Translate(TranslationId.PendingBonus_Details_RewardBalances_Description); }
        }

        public static string PendingBonus_Details_RewardBalances_Title
		{
            get { return Translate(TranslationId.PendingBonus_Details_RewardBalances_Title); }
        }

        public static string PendingBonus_Details_Title
		{
            get { return Translate(TranslationId.PendingBonus_Details_Title); }
        }

        public static string PendingBonus_IntroDescription
		{
            get { return Translate(TranslationId.PendingBonus_IntroDescription); }
        }

        /// <summary>
        /// PendingBonus_Progress_Ttile and PendingBonusl_Progress_Title, further down, are two
        /// different ids with similar names. Callers must use each name exactly as written to reach
        /// its text.
        /// </summary>
        public static string PendingBonus_Progress_Ttile
		{
            get { return Translate(TranslationId.PendingBonus_Progress_Ttile); }
        }

        public static string PendingBonus_RewardBalances_Button
		{
            get { return Translate(TranslationId.PendingBonus_RewardBalances_Button); }
        }

        public static string PendingBonus_Title
		{
            get { return Translate(TranslationId.PendingBonus_Title); }
        }

        /// <summary>
        /// The expired bonuses label is a separate id, so a caller can show it apart from the
        /// active bonus grid.
        /// </summary>
        public static string PendingBonusDetails_ExpiredBonuses
		{
            get { return Translate(TranslationId.PendingBonusDetails_ExpiredBonuses); }
        }

        /// <summary>
        /// The five pending bonus grid column headers are independent labels; the figures in those
        /// columns are not produced here.
        /// </summary>
        public static string PendingBonusDetails_Grid_BonusReleased
		{
            get { return Translate(TranslationId.PendingBonusDetails_Grid_BonusReleased); }
        }

        public static string PendingBonusDetails_Grid_Code
		{
            get { return Translate(TranslationId.PendingBonusDetails_Grid_Code); }
        }

        public static string PendingBonusDetails_Grid_DaysRemaining
		{
            get { return Translate(TranslationId.PendingBonusDetails_Grid_DaysRemaining); }
        }

        public static string PendingBonusDetails_Grid_FppNeeded
		{
            get { return Translate(TranslationId.PendingBonusDetails_Grid_FppNeeded); }
        }

        public static string PendingBonusDetails_Grid_TotalBonus
		{
            get { return Translate(TranslationId.PendingBonusDetails_Grid_TotalBonus); }
        }

        /// <summary>
        /// The refresh button label is only text. Nothing here reloads bonus data.
        /// </summary>
        public static string PendingBonusDetails_RefreshButton
		{
            get { return Translate(TranslationId.PendingBonusDetails_RefreshButton); }
        }

        public static string PendingBonusDetails_Title
		{
            get { return Translate(TranslationId.PendingBonusDetails_Title); }
        }

        public static string PendingBonusl_Progress_Title
		{
            get { return Translate(TranslationId.PendingBonusl_Progress_Title); }
        }
    }
}
