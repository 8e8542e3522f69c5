namespace TORRILOR.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Resources;

    /// <summary>
    /// This class provides access to translated resource strings in the application.
    /// </summary>
    public static partial class Translations
    {
        #region Properties

        /// <summary>
        /// Gets a localized string similar to Prize Details.
        /// </summary>
        public static string WindowTournamentLobby_PrizeLinkLabel
        {
            // Every property in this class follows one pattern: the getter keeps no copy of the
            // text and calls Translate on each read. A screen that reads the property again after
            // the language changes gets the text for the new language.
            get
            {
                // Each property passes its own TranslationId member, so renaming a property does
                // not change which entry it reads. Renaming or removing the enum member breaks the
                // build here.
                return Translate(TranslationId.WindowTournamentLobby_PrizeLinkLabel);
            }
        }

        #endregion

        #region Header control

        /// <summary>
        /// This property reads its own id. It does not share one with the Hide label below, so the
        /// two toggle captions can be translated separately.
        /// </summary>
        public static string ControlTournamentHeader_Show
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Show);
            }
        }

        /// <summary>
        /// This text pairs with ControlTournamentHeader_Show. Each reads a different id, so a
        /// language can give the two states texts of different lengths.
        /// </summary>
        public static string ControlTournamentHeader_Hide
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Hide);
            }
        }

        /// <summary>
        /// This header label has its own id. It shares no text with any other cashier caption in
        /// this class.
        /// </summary>
        public static string ControlTournamentHeader_Cashier
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Cashier);
            }
        }

        /// <summary>
        /// Gets a localized string similar to /.
        /// </summary>
        public static string ControlTournamentHeader_GameTypeLimitDelimiter
        {
            // This is a separator fragment, not a label, and it carries no spaces of its own. Any
            // spacing around it must come from the text on either side, or from the translation
            // itself.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_GameTypeLimitDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prize Pool: .
        /// </summary>
        public static string ControlTournamentHeader_PrizePool
        {
            // The English text ends in a colon followed by a space. The value is appended right
            // after it, so a translation that drops the trailing space joins the label and the
            // amount with no gap.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_PrizePool);
            }
        }

        /// <summary>
        /// Gets a localized string similar to [.
        /// </summary>
        public static string ControlTournamentHeader_BountyOpeningDelimiter
        {
            // This opening fragment pairs with ControlTournamentHeader_BountyClosingDelimiter. A
            // language that changes one should change the other, or the bracketed text is left
            // unbalanced.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_BountyOpeningDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to ].
        /// </summary>
        public static string ControlTournamentHeader_BountyClosingDelimiter
        {
            // This closing fragment pairs with ControlTournamentHeader_BountyOpeningDelimiter, and
            // the two are translated as separate entries.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_BountyClosingDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to KO.
        /// </summary>
        public static string ControlTournamentHeader_BountyDelimiter
        {
            // Despite the name, the English text is a short word rather than a punctuation mark.
            // It is kept as its own entry so it can be reworded without touching the bracket
            // fragments.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_BountyDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Registered.
        /// </summary>
        public static string ControlTournamentHeader_Registered
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Registered);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Players.
        /// </summary>
        public static string ControlTournamentHeader_Players
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Players);
            }
        }

        /// <summary>
        /// This reads a different id from ControlTournamentHeader_Players. The two player captions
        /// can differ per language even where the English matches.
        /// </summary>
        public static string ControlTournamentHeader_SitNGoPlayers
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_SitNGoPlayers);
            }
        }

        /// <summary>
        /// Gets a localized string similar to /.
        /// </summary>
        public static string ControlTournamentHeader_PlayersDelimiter
        {
            // The English text is a bare slash, the same as
            // ControlTournamentHeader_GameTypeLimitDelimiter and
            // ControlTournamentHeader_NextLevelDelimiter. It is still a separate entry, so
            // changing one of them leaves the other two unchanged.
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_PlayersDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Remaining:.
        /// </summary>
        public static string ControlTournamentHeader_PlayersRemaining
        {
            get
            {
                // The English text ends in a colon with no trailing space, unlike
                // ControlTournamentHeader_PrizePool. Any gap before the number has to come from
                // outside this string.
                return Translate(TranslationId.ControlTournamentHeader_PlayersRemaining);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Paid.
        /// </summary>
        public static string ControlTournamentHeader_PlacesPaid
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_PlacesPaid);
            }
        }

        /// <summary>
        /// Gets a localized string similar to The registration opens at.
        /// </summary>
        public static string ControlTournamentHeader_RegistrationOpens
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RegistrationOpens);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Re-Enter.
        /// </summary>
        public static string ControlTournamentHeader_ReEnter
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_ReEnter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Register.
        /// </summary>
        public static string ControlTournamentHeader_Register
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Register);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Un-Register.
        /// </summary>
        public static string ControlTournamentHeader_Unregister
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Unregister);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Take my Seat.
        /// </summary>
        public static string ControlTournamentHeader_TakeMySeat
        {
            get {
                // The getter brace sits on the same line here, but it works exactly like the other
                // getters.
                return Translate(TranslationId.ControlTournamentHeader_TakeMySeat);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Buy-In:.
        /// </summary>
        public static string ControlTournamentHeader_BuyIn
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_BuyIn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Bounty Value:.
        /// </summary>
        public static string ControlTournamentHeader_BountyValue
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_BountyValue);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Re-Entry Allowed:.
        /// </summary>
        public static string ControlTournamentHeader_ReEntryAllowed
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_ReEntryAllowed);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Times:.
        /// </summary>
        public static string ControlTournamentHeader_ReEntryTimes
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_ReEntryTimes);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Rebuy /.
        /// </summary>
        public static string ControlTournamentHeader_RebuyAddons
        {
            get
            {
                // The English text ends in a slash. It reads as the first half of a combined label
                // whose second half is ControlTournamentHeader_RebuyAddonsDelimiter, so the two
                // should be translated together.
                return Translate(TranslationId.ControlTournamentHeader_RebuyAddons);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Addon:.
        /// </summary>
        public static string ControlTournamentHeader_RebuyAddonsDelimiter
        {
            get
            {
                // This is the second half of the Rebuy/Addon label begun by
                // ControlTournamentHeader_RebuyAddons. Its English text ends in a colon, ready for
                // a value to follow.
                return Translate(TranslationId.ControlTournamentHeader_RebuyAddonsDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Round.
        /// </summary>
        public static string ControlTournamentHeader_Round
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Round);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Rebuy.
        /// </summary>
        public static string ControlTournamentHeader_RebuyAbbreviation
        {
            get
            {
                // The English text is a full word even though the name says abbreviation. A
                // translation may shorten it without affecting
                // ControlTournamentHeader_RebuyDetails.
                return Translate(TranslationId.ControlTournamentHeader_RebuyAbbreviation);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Rebuy Details.
        /// </summary>
        public static string ControlTournamentHeader_RebuyDetails
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RebuyDetails);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Add On.
        /// </summary>
        public static string ControlTournamentHeader_AddonAbbreviation
        {
            get
            {
                // The English text is two words even though the name says abbreviation. It is a
                // separate entry from ControlTournamentHeader_AddonDetails.
                return Translate(TranslationId.ControlTournamentHeader_AddonAbbreviation);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Add On Details.
        /// </summary>
        public static string ControlTournamentHeader_AddonDetails
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_AddonDetails);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Time:.
        /// </summary>
        public static string ControlTournamentHeader_RebuyTime
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RebuyTime);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Time Remaining:.
        /// </summary>
        public static string ControlTournamentHeader_RebuyTimeRemaining
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RebuyTimeRemaining);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Time To Add On:.
        /// </summary>
        public static string ControlTournamentHeader_TimeToAddonBreak
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_TimeToAddonBreak);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Start Time:.
        /// </summary>
        public static string ControlTournamentHeader_StartTime
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_StartTime);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Status:.
        /// </summary>
        public static string ControlTournamentHeader_Status
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Status);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Run Time:.
        /// </summary>
        public static string ControlTournamentHeader_RunTime
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RunTime);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Late Registration:.
        /// </summary>
        public static string ControlTournamentHeader_LateRegistration
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_LateRegistration);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Mins.
        /// </summary>
        public static string ControlTournamentHeader_Mins
        {
            get
            {
                // This is a unit word with no colon. It is separate from
                // ControlTournamentHeader_MinsLeft and from WindowInfoTab_Mins, so each can be
                // worded for where it appears.
                return Translate(TranslationId.ControlTournamentHeader_Mins);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Mins Left:.
        /// </summary>
        public static string ControlTournamentHeader_MinsLeft
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_MinsLeft);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Blinds Go.
        /// </summary>
        public static string ControlTournamentHeader_NextLevel
        {
            get
            {
                // The English text is an unfinished phrase that
                // ControlTournamentHeader_NextLevelDelimiter and ControlTournamentHeader_NextBreak
                // complete. Word order in a translation is limited to how the fragments are
                // joined.
                return Translate(TranslationId.ControlTournamentHeader_NextLevel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to /.
        /// </summary>
        public static string ControlTournamentHeader_NextLevelDelimiter
        {
            get
            {
                // This is a bare slash separating two next-event fragments. It is a separate entry
                // from the other slash delimiters.
                return Translate(TranslationId.ControlTournamentHeader_NextLevelDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Break.
        /// </summary>
        public static string ControlTournamentHeader_NextBreak
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_NextBreak);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Remind Me.
        /// </summary>
        public static string ControlTournamentHeader_RemindMe
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_RemindMe);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Close.
        /// </summary>
        public static string ControlTournamentHeader_Close
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_Close);
            }
        }

        /// <summary>
        /// Gets a localized string similar to read more.
        /// </summary>
        public static string ControlTournamentHeader_ReadMore
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_ReadMore);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Open in Exchange.
        /// </summary>
        public static string ControlTournamentHeader_OpenExchangeLabel
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_OpenExchangeLabel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Exchange.
        /// </summary>
        public static string ControlTournamentHeader_OpenExchangeShortLabel
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_OpenExchangeShortLabel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Trade!.
        /// </summary>
        public static string ControlTournamentHeader_OpenExchangeButton
        {
            get
            {
                return Translate(TranslationId.ControlTournamentHeader_OpenExchangeButton);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Buy-In.
        /// </summary>
        public static string ControlTournamentHeader_Title_BuyIn
        {
            get
            {
                // The English text matches PlayerStatsWindow_BuyinColHeader, but the two ids are
                // separate, so they can be translated differently.
                return Translate(TranslationId.ControlTournamentHeader_Title_BuyIn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Table.
        /// </summary>
        public static string ControlTournamentHeader_Title_Table
        {
            get
            {
                // The English text matches RingGameHeader_Title_Table. The tournament and ring
                // game headers keep separate ids for this word.
                return Translate(TranslationId.ControlTournamentHeader_Title_Table);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Ring Game.
        /// </summary>
        public static string RingGameHeader_Title_RingGame
        {
            get
            {
                return Translate(TranslationId.RingGameHeader_Title_RingGame);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Table.
        /// </summary>
        public static string RingGameHeader_Title_Table
        {
            get
            {
                // This is the ring game counterpart of ControlTournamentHeader_Title_Table, read
                // from its own id.
                return Translate(TranslationId.RingGameHeader_Title_Table);
            }
        }

        #endregion

        #region Tournament Tabs

        #region Summary Tab

        /// <summary>
        /// Gets a localized string similar to Player List.
        /// </summary>
        public static string WindowSummaryTab_PlayerList
        {
            get
            {
                // The English text matches WindowPlayersTab_PlayerList. Each tab reads its own id,
                // so changing one tab's caption does not change the other.
                return Translate(TranslationId.WindowSummaryTab_PlayerList);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Rank.
        /// </summary>
        public static string WindowSummaryTab_Rank
        {
            get
            {
                // This is a separate entry from WindowPlayersTab_Rank, although the English text
                // is the same.
                return Translate(TranslationId.WindowSummaryTab_Rank);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Player.
        /// </summary>
        public static string WindowSummaryTab_Player
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_Player);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prizecash.
        /// </summary>
        public static string WindowSummaryTab_Prize1
        {
            get
            {
                // The English text differs from WindowPrizesTab_Prize1 although both names end in
                // Prize1. They are separate entries.
                return Translate(TranslationId.WindowSummaryTab_Prize1);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prize2.
        /// </summary>
        public static string WindowSummaryTab_Prize2
        {
            get
            {
                // The English text is the same as the name suffix. This is a separate entry from
                // WindowPrizesTab_Prize2.
                return Translate(TranslationId.WindowSummaryTab_Prize2);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Players and Prizes.
        /// </summary>
        public static string WindowSummaryTab_PlayersAndPrizesLabel
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_PlayersAndPrizesLabel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Place.
        /// </summary>
        public static string WindowSummaryTab_Place
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_Place);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Satellite 
        ///                            Lead.
        /// </summary>
        public static string WindowSummaryTab_Satellites
        {
            get
            {
                // Per its summary, the English text spans two lines. A translation that should fit
                // the same column needs the line break kept.
                return Translate(TranslationId.WindowSummaryTab_Satellites);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Name.
        /// </summary>
        public static string WindowSummaryTab_Name
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_Name);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Chips.
        /// </summary>
        public static string WindowSummaryTab_Chips
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_Chips);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Average Chip Stack:.
        /// </summary>
        public static string WindowSummaryTab_AverageChipStack
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_AverageChipStack);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Max Chip Stack:.
        /// </summary>
        public static string WindowSummaryTab_MaxChipStack
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_MaxChipStack);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Min Chip Stack:.
        /// </summary>
        public static string WindowSummaryTab_MinChipStack
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_MinChipStack);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Current Round:.
        /// </summary>
        public static string WindowSummaryTab_CurrentRound
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_CurrentRound);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Current Level:.
        /// </summary>
        public static string WindowSummaryTab_CurrentLevel
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_CurrentLevel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Next Level:.
        /// </summary>
        public static string WindowSummaryTab_NextLevel
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_NextLevel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Time To Next Level:.
        /// </summary>
        public static string WindowSummaryTab_TimeToNextLevel
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_TimeToNextLevel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Time To Next Break:.
        /// </summary>
        public static string WindowSummaryTab_TimeToNextBreak
        {
            get
            {
                return Translate(TranslationId.WindowSummaryTab_TimeToNextBreak);
            }
        }
        #endregion

        #region Info Tab

        /// <summary>
        /// Gets a localized string similar to Blinds.
        /// </summary>
        public static string WindowInfoTab_BlindsHeader
        {
            get
            {
                // The English text matches WindowInfoTab_Blinds. One is the section header and the
                // other a column title, and each has its own id.
                return Translate(TranslationId.WindowInfoTab_BlindsHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Level.
        /// </summary>
        public static string WindowInfoTab_Level
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_Level);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Blinds.
        /// </summary>
        public static string WindowInfoTab_Blinds
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_Blinds);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Ante.
        /// </summary>
        public static string WindowInfoTab_Ante
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_Ante);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Mins.
        /// </summary>
        public static string WindowInfoTab_Mins
        {
            get
            {
                // This is a unit word. It is separate from ControlTournamentHeader_Mins although
                // the English matches.
                return Translate(TranslationId.WindowInfoTab_Mins);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Tournament Rules.
        /// </summary>
        public static string WindowInfoTab_TournamentRules
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_TournamentRules);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Description.
        /// </summary>
        public static string WindowInfoTab_Description
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_Description);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Amount.
        /// </summary>
        public static string WindowInfoTab_Amount
        {
            get
            {
                return Translate(TranslationId.WindowInfoTab_Amount);
            }
        }

        /// <summary>
        /// Gets a localized string similar to ROUND.
        /// </summary>
        public static string WindowInfoTab_RoundTitle
        {
            get
            {
                // The English text is all capitals. Any casing comes from the translated string
                // itself, not from this getter.
                return Translate(TranslationId.WindowInfoTab_RoundTitle);
            }
        }

        #endregion
        #region Prizes Tab

        /// <summary>
        /// Gets a localized string similar to Payouts.
        /// </summary>
        public static string WindowPrizesTab_PayoutsHeader
        {
            get
            {
                return Translate(TranslationId.WindowPrizesTab_PayoutsHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prize Schedule.
        /// </summary>
        public static string WindowPrizesTab_PrizeSchedule
        {
            get
            {
                return Translate(TranslationId.WindowPrizesTab_PrizeSchedule);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Place/Table.
        /// </summary>
        public static string WindowPrizesTab_Place
        {
            get
            {
                // The English text holds a slash inside the label itself. This is not a delimiter
                // fragment and is meant to be read whole.
                return Translate(TranslationId.WindowPrizesTab_Place);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prize.
        /// </summary>
        public static string WindowPrizesTab_Prize1
        {
            get
            {
                return Translate(TranslationId.WindowPrizesTab_Prize1);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Prize2.
        /// </summary>
        public static string WindowPrizesTab_Prize2
        {
            get
            {
                return Translate(TranslationId.WindowPrizesTab_Prize2);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Percentage.
        /// </summary>
        public static string WindowPrizesTab_PrizePercentage
        {
            get
            {
                // This is a column title. The numbers under it are supplied elsewhere, and this
                // text carries no percent sign of its own.
                return Translate(TranslationId.WindowPrizesTab_PrizePercentage);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Paid:.
        /// </summary>
        public static string WindowPrizesTab_Paid
        {
            get
            {
                // The English text ends in a colon. It differs from
                // ControlTournamentHeader_PlacesPaid, which has no colon, and the two are separate
                // entries.
                return Translate(TranslationId.WindowPrizesTab_Paid);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Players Entered:.
        /// </summary>
        public static string WindowPrizesTab_PlayersEntered
        {
            get
            {
                return Translate(TranslationId.WindowPrizesTab_PlayersEntered);
            }
        }
        #endregion
        #region Players Tab

        /// <summary>
        /// Gets a localized string similar to Player List.
        /// </summary>
        public static string WindowPlayersTab_PlayerList
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_PlayerList);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Rank.
        /// </summary>
        public static string WindowPlayersTab_Rank
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Rank);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Player.
        /// </summary>
        public static string WindowPlayersTab_Player
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Player);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Chips.
        /// </summary>
        public static string WindowPlayersTab_Chips
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Chips);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Players Remaining.
        /// </summary>
        public static string WindowPlayersTab_PlayersRemaining
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_PlayersRemaining);
            }
        }

        /// <summary>
        /// Gets a localized string similar to /.
        /// </summary>
        public static string WindowPlayersTab_ActivePlayersDelimiter
        {
            get
            {
                // This is a bare slash separate from ControlTournamentHeader_PlayersDelimiter, so
                // the players tab can use different punctuation from the header.
                return Translate(TranslationId.WindowPlayersTab_ActivePlayersDelimiter);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Tournament Tables.
        /// </summary>
        public static string WindowPlayersTab_TournamentTables
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_TournamentTables);
            }
        }

        /// <summary>
        /// Gets a localized string similar to TBL:.
        /// </summary>
        public static string WindowPlayersTab_Tbl
        {
            get
            {
                // The English text is an uppercase abbreviation ending in a colon. A translation
                // keeps the colon if a table number is meant to follow directly.
                return Translate(TranslationId.WindowPlayersTab_Tbl);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Players.
        /// </summary>
        public static string WindowPlayersTab_Players
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Players);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Smallest.
        /// </summary>
        public static string WindowPlayersTab_Smallest
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Smallest);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Largest.
        /// </summary>
        public static string WindowPlayersTab_Largest
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Largest);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Average.
        /// </summary>
        public static string WindowPlayersTab_Average
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Average);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Chip Stack.
        /// </summary>
        public static string WindowPlayersTab_ChipStack
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_ChipStack);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Max:.
        /// </summary>
        public static string WindowPlayersTab_Max
        {
            get
            {
                // This pairs with WindowPlayersTab_Min. Both end in a colon for a value to follow.
                return Translate(TranslationId.WindowPlayersTab_Max);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Min:.
        /// </summary>
        public static string WindowPlayersTab_Min
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_Min);
            }
        }


        /// <summary>
        /// Gets a localized string similar to Observe This Table.
        /// </summary>
        public static string WindowPlayersTab_ObserveTable
        {
            get
            {
                return Translate(TranslationId.WindowPlayersTab_ObserveTable);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Gets a localized string similar to Player Statictics.
        /// </summary>
        public static string PlayerStatsWindow_Title
        {
            get
            {
                // The value comes only from the entry for this id. The spelling in the summary
                // above has no effect on what is shown.
                return Translate(TranslationId.PlayerStatsWindow_Title);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Select folder with hands to import.
        /// </summary>
        public static string PlayerStatsWindow_ImportChooseFolderCaption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ImportChooseFolderCaption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Import Hands.
        /// </summary>
        public static string PlayerStatsWindow_ImportDlgCaption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ImportDlgCaption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Imported {0} hands. Skipped hands: {1}.
        /// </summary>
        public static string PlayerStatsWindow_ImportDlgMsg
        {
            get
            {
                // This text is a composite format string with two placeholders. The first takes
                // the imported count and the second the skipped count. For example, formatting the
                // English text with 120 and 3 gives "Imported 120 hands. Skipped hands: 3." A
                // translation must keep both {0} and {1}. A placeholder index above 1 makes
                // string.Format throw a FormatException when it is given two arguments. A dropped
                // placeholder silently loses that count.
                return Translate(TranslationId.PlayerStatsWindow_ImportDlgMsg);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Export Sessions.
        /// </summary>
        public static string PlayerStatsWindow_ExportSessionsCaption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ExportSessionsCaption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to There are no selected game sessions.
        /// </summary>
        public static string PlayerStatsWindow_NoSelectedSession
        {
            get
            {
                // The English text ends without punctuation. It is a separate entry from the
                // export caption that can appear with it.
                return Translate(TranslationId.PlayerStatsWindow_NoSelectedSession);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Select folder to export selected sessions.
        /// </summary>
        public static string PlayerStatsWindow_ExportChooseFolderCaption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ExportChooseFolderCaption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Failed to load player actions.
        /// </summary>
        public static string PlayerStatsWindow_FailedToLoad
        {
            get
            {
                // This is a plain message with no placeholders, so it cannot carry details of the
                // failure.
                return Translate(TranslationId.PlayerStatsWindow_FailedToLoad);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Table ID.
        /// </summary>
        public static string PlayerStatsWindow_TableIDColHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TableIDColHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Start Time.
        /// </summary>
        public static string PlayerStatsWindow_StartTimeColHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_StartTimeColHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Stakes.
        /// </summary>
        public static string PlayerStatsWindow_StakesColHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_StakesColHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Buy-In.
        /// </summary>
        public static string PlayerStatsWindow_BuyinColHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_BuyinColHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Hands.
        /// </summary>
        public static string PlayerStatsWindow_HandsColHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_HandsColHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Play Money.
        /// </summary>
        public static string PlayerStatsWindow_PlayMoneyBuyinType
        {
            get
            {
                // This and the following BuyinType properties give display names for buy-in kinds.
                // Each kind has its own id, so adding a kind needs both a new TranslationId member
                // and a new property.
                return Translate(TranslationId.PlayerStatsWindow_PlayMoneyBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Real Money.
        /// </summary>
        public static string PlayerStatsWindow_RealMoneyBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RealMoneyBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Cash.
        /// </summary>
        public static string PlayerStatsWindow_CashBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_CashBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Ticket.
        /// </summary>
        public static string PlayerStatsWindow_TicketBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TicketBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Gold Cards.
        /// </summary>
        public static string PlayerStatsWindow_GoldCardsBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_GoldCardsBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Gold Chips.
        /// </summary>
        public static string PlayerStatsWindow_GoldChipsBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_GoldChipsBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Freeroll.
        /// </summary>
        public static string PlayerStatsWindow_FreerollBuyinType
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FreerollBuyinType);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Delete sessions.
        /// </summary>
        public static string PlayerStatsWindow_DeleteSessionsCaption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DeleteSessionsCaption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Delete Selected Sessions?.
        /// </summary>
        public static string PlayerStatsWindow_DeleteConfirmation
        {
            get
            {
                // The English text ends in a question mark, so the wording asks for a yes or no
                // answer. A translation should keep it a question.
                return Translate(TranslationId.PlayerStatsWindow_DeleteConfirmation);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won.
        /// </summary>
        public static string PlayerStatsWindow_WonCell
        {
            get
            {
                // The English text matches PlayerStatsWindow_WonActionRow. The cell and the row
                // label are separate entries.
                return Translate(TranslationId.PlayerStatsWindow_WonCell);
            }
        }

        /// <summary>
        /// Gets a localized string similar to File.
        /// </summary>
        public static string PlayerStatsWindow_FileMenuItem
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FileMenuItem);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Import Hands....
        /// </summary>
        public static string PlayerStatsWindow_ImportMenuItem
        {
            get
            {
                // The English ends in an ellipsis after the label, as do
                // PlayerStatsWindow_ExportMenuItem and PlayerStatsWindow_DeleteBtn. Any ellipsis
                // is part of the translated text, not added here.
                return Translate(TranslationId.PlayerStatsWindow_ImportMenuItem);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Export Sessions....
        /// </summary>
        public static string PlayerStatsWindow_ExportMenuItem
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ExportMenuItem);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Exit.
        /// </summary>
        public static string PlayerStatsWindow_ExitMenuItem
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ExitMenuItem);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Actions.
        /// </summary>
        public static string PlayerStatsWindow_ActionsTabHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ActionsTabHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Game Format.
        /// </summary>
        public static string PlayerStatsWindow_GameFormatOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_GameFormatOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Ring Game.
        /// </summary>
        public static string PlayerStatsWindow_RingGameOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RingGameOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Tournament.
        /// </summary>
        public static string PlayerStatsWindow_TournamentOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TournamentOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Sit-n-Go.
        /// </summary>
        public static string PlayerStatsWindow_SitAndGoOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_SitAndGoOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Game Type.
        /// </summary>
        public static string PlayerStatsWindow_GameTypeOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_GameTypeOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Texas Holdem.
        /// </summary>
        public static string PlayerStatsWindow_TexasHoldemOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TexasHoldemOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Omaha.
        /// </summary>
        public static string PlayerStatsWindow_OmahaOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_OmahaOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Omaha Hi/Lo.
        /// </summary>
        public static string PlayerStatsWindow_OmahaHLOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_OmahaHLOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Telesina.
        /// </summary>
        public static string PlayerStatsWindow_TelesinaOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TelesinaOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Limit Type.
        /// </summary>
        public static string PlayerStatsWindow_LimitTypeOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_LimitTypeOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to No-Limit.
        /// </summary>
        public static string PlayerStatsWindow_NoLimitOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_NoLimitOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Pot-Limit.
        /// </summary>
        public static string PlayerStatsWindow_PotLimitOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_PotLimitOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Fix-Limit.
        /// </summary>
        public static string PlayerStatsWindow_FixLimitOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FixLimitOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Buy-in Type.
        /// </summary>
        public static string PlayerStatsWindow_BuyinTypeOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_BuyinTypeOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Max Players.
        /// </summary>
        public static string PlayerStatsWindow_MaxPlayersOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_MaxPlayersOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Did you know....
        /// </summary>
        public static string PlayerStatsWindow_DidYouKnowBtn
        {
            get
            {
                // The English text matches PlayerStatsWindow_DidYouKnowTitle. The button and the
                // title keep separate ids, so one can be shortened alone.
                return Translate(TranslationId.PlayerStatsWindow_DidYouKnowBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Did you know....
        /// </summary>
        public static string PlayerStatsWindow_DidYouKnowTitle
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DidYouKnowTitle);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Previous.
        /// </summary>
        public static string PlayerStatsWindow_DidYouKnowPrevious
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DidYouKnowPrevious);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Next.
        /// </summary>
        public static string PlayerStatsWindow_DidYouKnowNext
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DidYouKnowNext);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Do not show again.
        /// </summary>
        public static string PlayerStatsWindow_DidYouKnowDoNotShow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DidYouKnowDoNotShow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Refresh List.
        /// </summary>
        public static string PlayerStatsWindow_RefreshListBtn
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RefreshListBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Delete....
        /// </summary>
        public static string PlayerStatsWindow_DeleteBtn
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_DeleteBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Reload Actions and Analyze.
        /// </summary>
        public static string PlayerStatsWindow_AnalyzeBtn
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_AnalyzeBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Total Hands.
        /// </summary>
        public static string PlayerStatsWindow_TotalHandsBtn
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TotalHandsBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Hands.
        /// </summary>
        public static string PlayerStatsWindow_SelectedHandsBtn
        {
            get
            {
                // The English text is just one word. It is a separate entry from
                // PlayerStatsWindow_HandsColHeader.
                return Translate(TranslationId.PlayerStatsWindow_SelectedHandsBtn);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Select 
        ///                            Hands.
        /// </summary>
        public static string PlayerStatsWindow_SelectHandsLabel
        {
            get
            {
                // Per its summary, the English text spans two lines. The break is part of the
                // text, so a translation should keep it where the label must stay narrow.
                return Translate(TranslationId.PlayerStatsWindow_SelectHandsLabel);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Select 
        ///                                 None.
        /// </summary>
        public static string PlayerStatsWindow_SelectNoneButton
        {
            get
            {
                // Per its summary, the English text spans two lines, as with
                // PlayerStatsWindow_SelectHandsLabel. This differs from
                // PlayerStatsWindow_SelectAllButton, whose English is a single line.
                return Translate(TranslationId.PlayerStatsWindow_SelectNoneButton);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Select All.
        /// </summary>
        public static string PlayerStatsWindow_SelectAllButton
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_SelectAllButton);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Positions.
        /// </summary>
        public static string PlayerStatsWindow_PositionsGroup
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_PositionsGroup);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Early Position.
        /// </summary>
        public static string PlayerStatsWindow_EarlyPosition
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_EarlyPosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Late Position.
        /// </summary>
        public static string PlayerStatsWindow_LatePosition
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_LatePosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Cuttof Seat.
        /// </summary>
        public static string PlayerStatsWindow_CutoffPosition
        {
            get
            {
                // The shown text comes only from this id's entry, not from the spelling in the
                // summary above.
                return Translate(TranslationId.PlayerStatsWindow_CutoffPosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Button.
        /// </summary>
        public static string PlayerStatsWindow_ButtonPosition
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ButtonPosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Small Blind.
        /// </summary>
        public static string PlayerStatsWindow_SmallBlindPosition
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_SmallBlindPosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Big Blind.
        /// </summary>
        public static string PlayerStatsWindow_BigBlindPosition
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_BigBlindPosition);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Folds.
        /// </summary>
        public static string PlayerStatsWindow_FoldsActionCol
        {
            get
            {
                // Plural and singular action words come in pairs here, such as Folds and Fold, and
                // Calls and Call. Each word has its own id, so languages with different plural
                // forms can word each one separately.
                return Translate(TranslationId.PlayerStatsWindow_FoldsActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Fold.
        /// </summary>
        public static string PlayerStatsWindow_FoldActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FoldActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Checks.
        /// </summary>
        public static string PlayerStatsWindow_CheckActionCol
        {
            get
            {
                // There is no singular Check counterpart among these properties, unlike the other
                // action words.
                return Translate(TranslationId.PlayerStatsWindow_CheckActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Calls.
        /// </summary>
        public static string PlayerStatsWindow_CallsActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_CallsActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Call.
        /// </summary>
        public static string PlayerStatsWindow_CallActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_CallActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Bets.
        /// </summary>
        public static string PlayerStatsWindow_BetsActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_BetsActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Bet.
        /// </summary>
        public static string PlayerStatsWindow_BetActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_BetActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Raises.
        /// </summary>
        public static string PlayerStatsWindow_RaisesActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RaisesActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Raise.
        /// </summary>
        public static string PlayerStatsWindow_RaiseActionCol
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RaiseActionCol);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Viewed.
        /// </summary>
        public static string PlayerStatsWindow_ViewedActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ViewedActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won.
        /// </summary>
        public static string PlayerStatsWindow_WonActionRow
        {
            get
            {
                // This is separate from PlayerStatsWindow_WonCell although the English text is the
                // same.
                return Translate(TranslationId.PlayerStatsWindow_WonActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Preflop.
        /// </summary>
        public static string PlayerStatsWindow_PreFlopActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_PreFlopActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Flop.
        /// </summary>
        public static string PlayerStatsWindow_FlopActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FlopActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Turn.
        /// </summary>
        public static string PlayerStatsWindow_TurnActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_TurnActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to River.
        /// </summary>
        public static string PlayerStatsWindow_RiverActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RiverActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Bring In.
        /// </summary>
        public static string PlayerStatsWindow_BringInActionRow
        {
            get
            {
                // This and the Street entries below name rounds that have their own entries next
                // to the Preflop, Flop, Turn and River entries. Each round name is translated
                // independently.
                return Translate(TranslationId.PlayerStatsWindow_BringInActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Third Street.
        /// </summary>
        public static string PlayerStatsWindow_ThirdStreetActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ThirdStreetActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Fourth Street.
        /// </summary>
        public static string PlayerStatsWindow_FourthStreetActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FourthStreetActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Fifth Street.
        /// </summary>
        public static string PlayerStatsWindow_FifthStreetActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_FifthStreetActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Vela.
        /// </summary>
        public static string PlayerStatsWindow_VelaActionRow
        {
            get
            {
                // This round name has its own entry next to the other round labels. The value
                // comes only from the translation for this id.
                return Translate(TranslationId.PlayerStatsWindow_VelaActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Showdown.
        /// </summary>
        public static string PlayerStatsWindow_ShowdownActionRow
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ShowdownActionRow);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Less Info.
        /// </summary>
        public static string PlayerStatsWindow_LessInfo
        {
            get
            {
                // This pairs with PlayerStatsWindow_MoreInfo as the two captions of one toggle.
                // They are separate entries, so both need translating.
                return Translate(TranslationId.PlayerStatsWindow_LessInfo);
            }
        }

        /// <summary>
        /// Gets a localized string similar to More Info.
        /// </summary>
        public static string PlayerStatsWindow_MoreInfo
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_MoreInfo);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Cards.
        /// </summary>
        public static string PlayerStatsWindow_CardsTabHeader
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_CardsTabHeader);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Round.
        /// </summary>
        public static string PlayerStatsWindow_RoundGroup
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_RoundGroup);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Show All Rounds.
        /// </summary>
        public static string PlayerStatsWindow_ShowAllRoundsOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ShowAllRoundsOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won at Showdown.
        /// </summary>
        public static string PlayerStatsWindow_WonAtShowdownOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WonAtShowdownOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won during River.
        /// </summary>
        public static string PlayerStatsWindow_WonDuringRiverOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WonDuringRiverOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won during Turn.
        /// </summary>
        public static string PlayerStatsWindow_WonDuringTurnOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WonDuringTurnOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won during Flop.
        /// </summary>
        public static string PlayerStatsWindow_WonDuringFlopOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WonDuringFlopOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Won Preflop.
        /// </summary>
        public static string PlayerStatsWindow_WonPreflopOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WonPreflopOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Winning Hands Filter.
        /// </summary>
        public static string PlayerStatsWindow_WinningFilterOptions
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_WinningFilterOptions);
            }
        }

        /// <summary>
        /// Gets a localized string similar to Show All.
        /// </summary>
        public static string PlayerStatsWindow_ShowAllOption
        {
            get
            {
                return Translate(TranslationId.PlayerStatsWindow_ShowAllOption);
            }
        }

        /// <summary>
        /// Gets a localized string similar to 75%+ Equity.
        /// </summary>
        public static string PlayerStatsWindow_MoreThen75Option
        {
            get
            {
                // The English text starts with a number and a percent sign. The threshold in the
                // label is plain text here, and changing the translated number does not change how
                // hands are filtered.
                return Translate(TranslationId.PlayerStatsWindow_MoreThen75Option);
            }
        }

        /// <summary>
        /// Gets a localized string similar to 50%+ Equity.
        /// </summary>
        public static string PlayerStatsWindow_MoreThen50Option
        {
            get
            {
                // As with the 75 percent option, the number is part of the displayed text only.
                return Translate(TranslationId.PlayerStatsWindow_MoreThen50Option);
            }
        }

        /// <summary>
        /// Gets a localized string similar to 25%+ Equity.
        /// </summary>
        public static string PlayerStatsWindow_MoreThen25Option
        {
            get
            {
                // As with the other equity options, the number is part of the displayed text only.
                return Translate(TranslationId.PlayerStatsWindow_MoreThen25Option);
            }
        }
    }
}
