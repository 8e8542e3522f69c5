/*
 * Exposes localized strings as static properties. Each getter looks up the TranslationId member of
 * the same name through Translator on every read, so the returned text follows whatever Translator
 * currently returns. Nothing is cached here, and two reads can return different text if the
 * translations change between them. RefreshAll raises StaticPropertyChanged once per public static
 * property, which lets data-bound views re-read each getter after the translations change.
 */
namespace TORRILOR.Localization
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    
    /// <summary>
    /// A static class for thread-safe localized access to string resources.
    /// To change properties in bindable XAML properties for global translations, use TranslateExtension.
    /// </summary>
    public static partial class Translations
    {
        /// <summary>
        /// Each getter passes the TranslationId member with exactly its own name. RefreshAll
        /// announces changes by property name, so the property name is what bindings listen for,
        /// and a rename must change the getter, the TranslationId member and every binding
        /// together.
        /// </summary>
        public static string RAF_Banner_Button
        {
            // The lookup runs on every get with an empty argument array. Any formatting of the
            // returned text must therefore happen in the caller.
            get { return Translate(TranslationId.RAF_Banner_Button); }
        }
        public static string RAF_Banner_Description
        {
            get { return Translate(TranslationId.RAF_Banner_Description); }
        }
        public static string RAF_Banner_Details
        {
            get { return Translate(TranslationId.RAF_Banner_Details); }
        }
        public static string RAF_Banner_Title
        {
            get { return Translate(TranslationId.RAF_Banner_Title); }
        }
        public static string RAF_Progress_Friends_Bonus
        {
            get { return Translate(TranslationId.RAF_Progress_Friends_Bonus); }
        }
        public static string RAF_Progress_Personal_Bonus
        {
            get { return Translate(TranslationId.RAF_Progress_Personal_Bonus); }
        }
        public static string RAF_Progress_Title
        {
            get { return Translate(TranslationId.RAF_Progress_Title); }
        }
        /// <summary>
        /// Adding a property to this class is enough for it to be refreshed. RefreshAll finds
        /// properties by reflection, so no separate list needs updating.
        /// </summary>
        public static string Rewards_Header
        {
            get { return Translate(TranslationId.Rewards_Header); }
        }
        public static string RewardsBalances_Button
        {
            get { return Translate(TranslationId.RewardsBalances_Button); }
        }
        public static string RewardsBalances_Description
        {
            get { return Translate(TranslationId.RewardsBalances_Description); }
        }
        public static string RewardsBalances_Title
        {
            get { return Translate(TranslationId.RewardsBalances_Title); }
        }
        public static string RewardsShop_Button
        {
            get { return Translate(TranslationId.RewardsShop_Button); }
        }
        public static string RewardsShop_Description
        {
            get { return Translate(TranslationId.RewardsShop_Description); }
        }
        public static string RewardsShop_Title
        {
            get { return Translate(TranslationId.RewardsShop_Title); }
        }
        /// <summary>
        /// These getters hold no state, so reading them from several threads at once touches only
        /// Translator and never shared fields of this class.
        /// </summary>
        public static string TurboTiers_Description
        {
            get { return Translate(TranslationId.TurboTiers_Description); }
        }
        public static string TurboTiers_Guaranteed_Description
        {
            get { return Translate(TranslationId.TurboTiers_Guaranteed_Description); }
        }
        public static string TurboTiers_Guaranteed_Title
        {
            get { return Translate(TranslationId.TurboTiers_Guaranteed_Title); }
        }
        public static string TurboTiers_SuperTurbo_Description
        {
            get { return Translate(TranslationId.TurboTiers_SuperTurbo_Description); }
        }
        public static string TurboTiers_SuperTurbo_Title
        {
            get { return Translate(TranslationId.TurboTiers_SuperTurbo_Title); }
        }
        public static string TurboTiers_Title
        {
            get { return Translate(TranslationId.TurboTiers_Title); }
        }
        public static string TurboTiers_Turbo_Description
        {
            get { return Translate(TranslationId.TurboTiers_Turbo_Description); }
        }
        public static string TurboTiers_Turbo_Title
        {
            get { return Translate(TranslationId.TurboTiers_Turbo_Title); }
        }
        /// <summary>
        /// The order of the properties has no effect on lookup. RefreshAll raises events in
        /// whatever order reflection returns them, which need not match the order written here.
        /// </summary>
        public static string LoyaltyLevels_Grid_Chips
        {
            get { return Translate(TranslationId.LoyaltyLevels_Grid_Chips); }
        }
        public static string LoyaltyLevels_Grid_Days
        {
            get { return Translate(TranslationId.LoyaltyLevels_Grid_Days); }
        }
        public static string LoyaltyLevels_Grid_UnlimitedDays
        {
            get { return Translate(TranslationId.LoyaltyLevels_Grid_UnlimitedDays); }
        }
        public static string Home_FPP_Learn_More
        {
            get { return Translate(TranslationId.Home_FPP_Learn_More); }
        }
        public static string LoyaltyLevels_Grid_Expired
        {
            get { return Translate(TranslationId.LoyaltyLevels_Grid_Expired); }
        }
        public static string Rewards_TournamentsGrid_AllTournaments
        {
            get { return Translate(TranslationId.Rewards_TournamentsGrid_AllTournaments); }
        }
        public static string Rewards_GoldChips_TournamentsHeader
        {
            get { return Translate(TranslationId.Rewards_GoldChips_TournamentsHeader); }
        }
        public static string Rewards_GoldCards_TournamentsHeader
        {
            get { return Translate(TranslationId.Rewards_GoldCards_TournamentsHeader); }
        }
        public static string PendingBonus_HeaderTitle
        {
            get { return Translate(TranslationId.PendingBonus_HeaderTitle); }
        }
        /// <summary>
        /// A getter that named a different TranslationId would still compile. Bindings would then
        /// show that other entry's text under this property's name, so the pairing is checked only
        /// by reading it.
        /// </summary>
        public static string BasicLobby_CashGameTitle
        {
            get { return Translate(TranslationId.BasicLobby_CashGameTitle); }
        }
        public static string BasicLobby_CashGamePlayButton
        {
            get { return Translate(TranslationId.BasicLobby_CashGamePlayButton); }
        }
        public static string BasicLobby_TournamentTitle
        {
            get { return Translate(TranslationId.BasicLobby_TournamentTitle); }
        }
        public static string BasicLobby_SitAndGoTournamentTitle
        {
            get { return Translate(TranslationId.BasicLobby_SitAndGoTournamentTitle); }
        }
        public static string BasicLobby_TournamentRegisterButton
        {
            get { return Translate(TranslationId.BasicLobby_TournamentRegisterButton); }
        }
        public static string BasicLobby_UserInformation
        {
            get { return Translate(TranslationId.BasicLobby_UserInformation); }
        }
        public static string BasicLobby_MinimumBuyin
        {
            get { return Translate(TranslationId.BasicLobby_MinimumBuyin); }
        }
        public static string BasicLobby_MaximumBuyin
        {
            get { return Translate(TranslationId.BasicLobby_MaximumBuyin); }
        }
        public static string BasicLobby_Stakes
        {
            get { return Translate(TranslationId.BasicLobby_Stakes); }
        }
        public static string BasicLobby_Seats
        {
            get { return Translate(TranslationId.BasicLobby_Seats); }
        }
        public static string BasicLobby_Players
        {
            get { return Translate(TranslationId.BasicLobby_Players); }
        }
        public static string BasicLobby_Buyin
        {
            get { return Translate(TranslationId.BasicLobby_Buyin); }
        }
        public static string BasicLobby_SearchMessage
        {
            get { return Translate(TranslationId.BasicLobby_SearchMessage); }
        }
        public static string BasicLobby_NoResultsMessage
        {
            get { return Translate(TranslationId.BasicLobby_NoResultsMessage); }
        }
        public static string BasicLobby_TournamentStartInfo
        {
            get { return Translate(TranslationId.BasicLobby_TournamentStartInfo); }
        }
        public static string BasicLobby_TournamentPrizePoolInfo
        {
            get { return Translate(TranslationId.BasicLobby_TournamentPrizePoolInfo); }
        }
        public static string BasicLobby_MouseOverCue
        {
            get { return Translate(TranslationId.BasicLobby_MouseOverCue); }
        }
        public static string BasicLobby_CashGameInfo
        {
            get { return Translate(TranslationId.BasicLobby_CashGameInfo); }
        }
        public static string BasicLobby_SitAndGoTournamentInfo
        {
            get { return Translate(TranslationId.BasicLobby_SitAndGoTournamentInfo); }
        }
        /// <summary>
        /// The name is used as it stands, because it is both the string RefreshAll raises and the
        /// name of the TranslationId member looked up.
        /// </summary>
        public static string BasicLobby_ConfingButtonTooltip
        {
            get { return Translate(TranslationId.BasicLobby_ConfingButtonTooltip); }
        }
        public static string GraphicsOptions_QualityTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityTitle); }
        }
        public static string GraphicsOptions_Recommended
        {
            get { return Translate(TranslationId.GraphicsOptions_Recommended); }
        }
        public static string GraphicsOptions_RecommendedForXP
        {
            get { return Translate(TranslationId.GraphicsOptions_RecommendedForXP); }
        }
        public static string GraphicsOptions_RestartRequired
        {
            get { return Translate(TranslationId.GraphicsOptions_RestartRequired); }
        }
        public static string GraphicsOptions_RestartRequiredTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_RestartRequiredTitle); }
        }
        public static string GraphicsOptions_QualityWarning
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityWarning); }
        }
        public static string GraphicsOptions_QualityWarningTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityWarningTitle); }
        }
        public static string GraphicsOptions_QualityLow
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityLow); }
        }
        public static string GraphicsOptions_QualityMedium
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityMedium); }
        }
        public static string GraphicsOptions_QualityHigh
        {
            get { return Translate(TranslationId.GraphicsOptions_QualityHigh); }
        }
        /// <summary>
        /// The text is re-read on every access. A view that stores the returned string, instead of
        /// binding to the property, keeps the old text after RefreshAll.
        /// </summary>
        public static string GameViewState_Loading
        {
            get { return Translate(TranslationId.GameViewState_Loading); }
        }
        public static string GameViewState_Connecting
        {
            get { return Translate(TranslationId.GameViewState_Connecting); }
        }
        public static string GameViewState_Reconnecting
        {
            get { return Translate(TranslationId.GameViewState_Reconnecting); }
        }
        public static string GameViewState_Running
        {
            get { return Translate(TranslationId.GameViewState_Running); }
        }
        public static string GameViewState_Closing
        {
            get { return Translate(TranslationId.GameViewState_Closing); }
        }
        public static string GameViewState_Closed
        {
            get { return Translate(TranslationId.GameViewState_Closed); }
        }
        public static string GameViewState_ReconnectingPaused
        {
            get { return Translate(TranslationId.GameViewState_ReconnectingPaused); }
        }
        public static string GameViewState_ConnectionInterrupted
        {
            get { return Translate(TranslationId.GameViewState_ConnectionInterrupted); }
        }
        /// <summary>
        /// The colour properties return display text from Translator, not colour values, and they
        /// go through the same per-read lookup as every other entry.
        /// </summary>
        public static string Red
        {
            get { return Translate(TranslationId.Red); }
        }
        public static string Grey
        {
            get { return Translate(TranslationId.Grey); }
        }
        public static string Green
        {
            get { return Translate(TranslationId.Green); }
        }
        public static string Purple
        {
            get { return Translate(TranslationId.Purple); }
        }
        public static string Blue
        {
            get { return Translate(TranslationId.Blue); }
        }
        public static string Orange
        {
            get { return Translate(TranslationId.Orange); }
        }
        public static string Yellow
        {
            get { return Translate(TranslationId.Yellow); }
        }
        public static string Black
        {
            get { return Translate(TranslationId.Black); }
        }
        /// <summary>
        /// Card deck, table background and felt names are translated the same way; any code that
        /// needs a stable key should use the TranslationId, not the returned text.
        /// </summary>
        public static string CardDeck_RedBlack
        {
            get { return Translate(TranslationId.CardDeck_RedBlack); }
        }
        public static string CardDeck_FourColor
        {
            get { return Translate(TranslationId.CardDeck_FourColor); }
        }
        public static string CardDeck_SimpleRedBlack
        {
            get { return Translate(TranslationId.CardDeck_SimpleRedBlack); }
        }
        public static string CardDeck_SimpleFourColor
        {
            get { return Translate(TranslationId.CardDeck_SimpleFourColor); }
        }
        public static string TableBackground_Default
        {
            get { return Translate(TranslationId.TableBackground_Default); }
        }
        public static string TableBackground_Custom
        {
            get { return Translate(TranslationId.TableBackground_Custom); }
        }
        public static string TableBackground_Carpet
        {
            get { return Translate(TranslationId.TableBackground_Carpet); }
        }
        public static string TableFelt_Default
        {
            get { return Translate(TranslationId.TableFelt_Default); }
        }
        public static string TableFelt_Felt
        {
            get { return Translate(TranslationId.TableFelt_Felt); }
        }

        /// <summary>
        /// Shared by every getter above. A new empty object array is allocated on each read, so
        /// Translator is always called without format arguments.
        /// </summary>
        static string Translate(TranslationId translationId){
            return Translator.Translate(translationId, new object[0]);
        }
    
        /// <summary>
        /// Raised when translations change.
        /// <para/>
        /// To update a XAML component when translation change, bind to this property via Data Binding.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;
    
        internal static void RefreshAll()
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            var handler = Translations.StaticPropertyChanged;
            // With no subscribers, the reflection pass and the event arguments are skipped
            // entirely.
            if (handler == null) return;
    
            // Public plus Static selects every public static property of the class, so each string
            // property gets its own event. The event member itself is not a property and is not
            // included.
            foreach (PropertyInfo property in typeof(Translations).GetProperties(BindingFlags.Public | BindingFlags.Static)){
                // The sender is the Translations type, because a static class has no instance.
                // Listeners match on PropertyName to decide which getter to re-read.
                handler(typeof(Translations), new PropertyChangedEventArgs(property.Name));
            }
        }
        
    }
}
