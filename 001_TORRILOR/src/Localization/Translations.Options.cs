/*
 * Exposes interface text as static read-only properties of Translations. Each getter passes one
 * TranslationId member to Translate and returns the result as is. The properties keep no state and
 * do not read one another, so this code imposes no order on their use. Name prefixes group them by
 * dialog or options page. Every property has the same name as the TranslationId member it passes,
 * and that name pairing is the link to keep when adding, renaming or removing an entry.
 */
namespace TORRILOR.Localization
{
    public static partial class Translations
    {
        /// <summary>
        /// Each property has only a get accessor, so assigning to it does not compile. To change
        /// the text, change what Translate yields for the id. Nothing here caches the string: every
        /// read calls Translate again and hands back whatever it returns at that moment.
        /// </summary>
        public static string DialogQuickSeat_Max
        {
            get { return Translate(TranslationId.DialogQuickSeat_Max); }
        }

        /// <summary>
        /// The QuickSeat format heading is followed by seven _Format entries. They end at
        /// ShootoutFormat, which sits after SatelliteFormat, so their order here is not
        /// alphabetical. Declaration order has no effect at run time, so a new format can go
        /// anywhere in the class.
        /// </summary>
        public static string DialogQuickSeat_FormatGroup
        {
            get { return Translate(TranslationId.DialogQuickSeat_FormatGroup); }
        }

        public static string DialogQuickSeat_StandardFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_StandardFormat); }
        }

        /// <summary>
        /// CoinFlipFormat and DoubleUpFormat exist only under the DialogQuickSeat_ prefix. A caller
        /// in the buy-in dialog has no matching DialogBuyIn_ property to use for them.
        /// </summary>
        public static string DialogQuickSeat_CoinFlipFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_CoinFlipFormat); }
        }

        public static string DialogQuickSeat_DoubleUpFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_DoubleUpFormat); }
        }

        public static string DialogQuickSeat_TurboFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_TurboFormat); }
        }

        /// <summary>
        /// The spelling Kamikazi is shared by the property and its TranslationId member, and
        /// callers must write it exactly so. Changing it means changing the enum member and every
        /// reference in the same step, or the build fails.
        /// </summary>
        public static string DialogQuickSeat_KamikaziFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_KamikaziFormat); }
        }

        public static string DialogQuickSeat_SatelliteFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_SatelliteFormat); }
        }

        public static string DialogQuickSeat_ShootoutFormat
        {
            get { return Translate(TranslationId.DialogQuickSeat_ShootoutFormat); }
        }

        /// <summary>
        /// DialogQuickSeat_ and DialogBuyIn_ each have their own StakesGroup, FormatGroup,
        /// StandardFormat, ShootoutFormat, TurboFormat and SatelliteFormat. Each of these passes a
        /// different id, so the two dialogs take their labels from separate entries. A caller must
        /// pick the one with its own dialog's prefix.
        /// </summary>
        public static string DialogQuickSeat_StakesGroup
        {
            get { return Translate(TranslationId.DialogQuickSeat_StakesGroup); }
        }

        /// <summary>
        /// The two search strings come from separate ids. These properties return only the string;
        /// whether it is shown as a caption or as a watermark is up to the caller.
        /// </summary>
        public static string DialogBuyIn_SearchForText
        {
            get { return Translate(TranslationId.DialogBuyIn_SearchForText); }
        }

        public static string DialogBuyIn_SearchWatermarkText
        {
            get { return Translate(TranslationId.DialogBuyIn_SearchWatermarkText); }
        }

        /// <summary>
        /// Two table-size headings exist for this dialog: TableRingSizeGroup with
        /// OtherRingTableSize here, and TableSizeGroup with OtherTableSize further down. They use
        /// distinct ids, so editing one text leaves the other alone.
        /// </summary>
        public static string DialogBuyIn_TableRingSizeGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_TableRingSizeGroup); }
        }

        public static string DialogBuyIn_OtherRingTableSize
        {
            get { return Translate(TranslationId.DialogBuyIn_OtherRingTableSize); }
        }

        public static string DialogBuyIn_StakesGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_StakesGroup); }
        }

        /// <summary>
        /// MinStakes and MaxStakes supply labels only. No minimum-below-maximum rule or other value
        /// check is made in this code, because each getter returns text and nothing else.
        /// </summary>
        public static string DialogBuyIn_MinStakes
        {
            get { return Translate(TranslationId.DialogBuyIn_MinStakes); }
        }

        public static string DialogBuyIn_MaxStakes
        {
            get { return Translate(TranslationId.DialogBuyIn_MaxStakes); }
        }

        public static string DialogBuyIn_TableBuyinGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_TableBuyinGroup); }
        }

        /// <summary>
        /// BBStandard and BBShallow are a pair under TableBuyinGroup. Note that this heading is
        /// spelled with a lower-case "in", while BuyInGroup further down has a capital "I". C#
        /// names are case-sensitive, so each must be written exactly as declared.
        /// </summary>
        public static string DialogBuyIn_BBStandard
        {
            get { return Translate(TranslationId.DialogBuyIn_BBStandard); }
        }

        public static string DialogBuyIn_BBShallow
        {
            get { return Translate(TranslationId.DialogBuyIn_BBShallow); }
        }

        /// <summary>
        /// The speed heading has two entries, Normal and Turbo. DialogBuyIn_TurboTableSpeed and
        /// DialogBuyIn_TurboFormat are separate properties with separate ids, so the same word in
        /// two places of the dialog can be changed independently.
        /// </summary>
        public static string DialogBuyIn_TableSpeedGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_TableSpeedGroup); }
        }

        public static string DialogBuyIn_NormalTableSpeed
        {
            get { return Translate(TranslationId.DialogBuyIn_NormalTableSpeed); }
        }

        public static string DialogBuyIn_TurboTableSpeed
        {
            get { return Translate(TranslationId.DialogBuyIn_TurboTableSpeed); }
        }

        /// <summary>
        /// The game heading is followed by five entries, ending with OtherGamesGame. The set is
        /// fixed at compile time: offering a new game label needs both a new TranslationId member
        /// and a new property. This class has no way to list or loop over the ids.
        /// </summary>
        public static string DialogBuyIn_GameGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_GameGroup); }
        }

        public static string DialogBuyIn_HoldemGame
        {
            get { return Translate(TranslationId.DialogBuyIn_HoldemGame); }
        }

        public static string DialogBuyIn_OmahaGame
        {
            get { return Translate(TranslationId.DialogBuyIn_OmahaGame); }
        }

        public static string DialogBuyIn_OmahaHighLowGame
        {
            get { return Translate(TranslationId.DialogBuyIn_OmahaHighLowGame); }
        }

        public static string DialogBuyIn_TelesinaGame
        {
            get { return Translate(TranslationId.DialogBuyIn_TelesinaGame); }
        }

        public static string DialogBuyIn_OtherGamesGame
        {
            get { return Translate(TranslationId.DialogBuyIn_OtherGamesGame); }
        }

        /// <summary>
        /// ReBuyAddOn and the heading RebuyAddonGroup differ in letter case. Because C# identifiers
        /// are case-sensitive, callers must match each one exactly; a guessed casing fails to
        /// compile rather than falling back to another string.
        /// </summary>
        public static string DialogBuyIn_RebuyAddonGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_RebuyAddonGroup); }
        }

        public static string DialogBuyIn_FreezeoutRebuyAddon
        {
            get { return Translate(TranslationId.DialogBuyIn_FreezeoutRebuyAddon); }
        }

        public static string DialogBuyIn_ReBuyAddOn
        {
            get { return Translate(TranslationId.DialogBuyIn_ReBuyAddOn); }
        }

        /// <summary>
        /// This second table-size heading and its OtherTableSize entry use ids distinct from the
        /// ring-table pair above. Both pairs can therefore be shown together in one dialog without
        /// sharing text.
        /// </summary>
        public static string DialogBuyIn_TableSizeGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_TableSizeGroup); }
        }

        public static string DialogBuyIn_OtherTableSize
        {
            get { return Translate(TranslationId.DialogBuyIn_OtherTableSize); }
        }

        /// <summary>
        /// The buy-in heading is followed by seven entries, from CashBuyIn to TicketBuyIn. MinBuyIn
        /// and MaxBuyIn here are separate from MinStakes and MaxStakes above; each reads its own
        /// id.
        /// </summary>
        public static string DialogBuyIn_BuyInGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_BuyInGroup); }
        }

        public static string DialogBuyIn_CashBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_CashBuyIn); }
        }

        public static string DialogBuyIn_MinBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_MinBuyIn); }
        }

        public static string DialogBuyIn_MaxBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_MaxBuyIn); }
        }

        public static string DialogBuyIn_GoldChipsBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_GoldChipsBuyIn); }
        }

        public static string DialogBuyIn_GoldCardsBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_GoldCardsBuyIn); }
        }

        public static string DialogBuyIn_FreerollBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_FreerollBuyIn); }
        }

        public static string DialogBuyIn_TicketBuyIn
        {
            get { return Translate(TranslationId.DialogBuyIn_TicketBuyIn); }
        }

        /// <summary>
        /// The buy-in dialog lists five formats, Standard, Bounty, Shootout, Turbo and Satellite,
        /// against seven for QuickSeat. BountyFormat exists only under this prefix.
        /// </summary>
        public static string DialogBuyIn_FormatGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_FormatGroup); }
        }

        public static string DialogBuyIn_StandardFormat
        {
            get { return Translate(TranslationId.DialogBuyIn_StandardFormat); }
        }

        public static string DialogBuyIn_BountyFormat
        {
            get { return Translate(TranslationId.DialogBuyIn_BountyFormat); }
        }

        public static string DialogBuyIn_ShootoutFormat
        {
            get { return Translate(TranslationId.DialogBuyIn_ShootoutFormat); }
        }

        public static string DialogBuyIn_TurboFormat
        {
            get { return Translate(TranslationId.DialogBuyIn_TurboFormat); }
        }

        public static string DialogBuyIn_SatelliteFormat
        {
            get { return Translate(TranslationId.DialogBuyIn_SatelliteFormat); }
        }

        /// <summary>
        /// Four status entries follow this heading, from AnnouncedStatus to CompletedStatus. They
        /// return labels only; no status value or transition between statuses is modelled in this
        /// class.
        /// </summary>
        public static string DialogBuyIn_StatusGroup
        {
            get { return Translate(TranslationId.DialogBuyIn_StatusGroup); }
        }

        public static string DialogBuyIn_AnnouncedStatus
        {
            get { return Translate(TranslationId.DialogBuyIn_AnnouncedStatus); }
        }

        public static string DialogBuyIn_RegisteringStatus
        {
            get { return Translate(TranslationId.DialogBuyIn_RegisteringStatus); }
        }

        public static string DialogBuyIn_RunningStatus
        {
            get { return Translate(TranslationId.DialogBuyIn_RunningStatus); }
        }

        public static string DialogBuyIn_CompletedStatus
        {
            get { return Translate(TranslationId.DialogBuyIn_CompletedStatus); }
        }

        /// <summary>
        /// DialogBuyIn_ResetToDefaults and GeneralOptions_ResetFiltersToDefaults, further down,
        /// pass different ids. A caller can show different wording for the two reset actions by
        /// choosing the matching property.
        /// </summary>
        public static string DialogBuyIn_ResetToDefaults
        {
            get { return Translate(TranslationId.DialogBuyIn_ResetToDefaults); }
        }

        /// <summary>
        /// The notes-recovery block has nine entries. They run from the title through result
        /// messages, an intro, two markers and an error. None takes arguments, so any value a
        /// message needs, such as a nickname or a count, has to be merged into the returned text by
        /// the caller.
        /// </summary>
        public static string DialogNotesRecovery_DialogTitle
        {
            get { return Translate(TranslationId.DialogNotesRecovery_DialogTitle); }
        }

        public static string DialogNotesRecovery_NickNameNotProvided
        {
            get { return Translate(TranslationId.DialogNotesRecovery_NickNameNotProvided); }
        }

        /// <summary>
        /// SuccessRecoveryAndConfirmDelete and SuccessRecovery use distinct ids. The caller chooses
        /// which one to show, and nothing here links the choice to whether a delete follows.
        /// </summary>
        public static string DialogNotesRecovery_SuccessRecoveryAndConfirmDelete
        {
            get { return Translate(TranslationId.DialogNotesRecovery_SuccessRecoveryAndConfirmDelete); }
        }

        public static string DialogNotesRecovery_SuccessRecovery
        {
            get { return Translate(TranslationId.DialogNotesRecovery_SuccessRecovery); }
        }

        public static string DialogNotesRecovery_NoNotesToRecover
        {
            get { return Translate(TranslationId.DialogNotesRecovery_NoNotesToRecover); }
        }

        public static string DialogNotesRecovery_Intro
        {
            get { return Translate(TranslationId.DialogNotesRecovery_Intro); }
        }

        /// <summary>
        /// StartMarker and EndMarker are returned like every other entry, with no trimming or
        /// escaping added here. Any code that looks for them inside other text gets the exact
        /// string Translate produced.
        /// </summary>
        public static string DialogNotesRecovery_StartMarker
        {
            get { return Translate(TranslationId.DialogNotesRecovery_StartMarker); }
        }

        public static string DialogNotesRecovery_EndMarker
        {
            get { return Translate(TranslationId.DialogNotesRecovery_EndMarker); }
        }

        /// <summary>
        /// The recovery error text is a plain property like its neighbours. It carries no exception
        /// details, and reading it does not depend on an error having happened.
        /// </summary>
        public static string DialogNotesRecovery_Error
        {
            get { return Translate(TranslationId.DialogNotesRecovery_Error); }
        }

        /// <summary>
        /// EnableAllAudio and EnableAllAudioNotAvailable are two separate strings. The getter does
        /// not check whether audio is available; the caller decides which of the two to display.
        /// </summary>
        public static string AudioOptions_EnableAllAudio
        {
            get { return Translate(TranslationId.AudioOptions_EnableAllAudio); }
        }

        public static string AudioOptions_EnableAllAudioNotAvailable
        {
            get { return Translate(TranslationId.AudioOptions_EnableAllAudioNotAvailable); }
        }

        public static string AudioOptions_Preview
        {
            get { return Translate(TranslationId.AudioOptions_Preview); }
        }

        public static string AudioOptions_Enable
        {
            get { return Translate(TranslationId.AudioOptions_Enable); }
        }

        /// <summary>
        /// Eleven sound-name entries follow, from SoundBet to SoundWinner. Each maps to its own id,
        /// so a new sound label means adding a member to TranslationId and a matching property
        /// here.
        /// </summary>
        public static string AudioOptions_SoundBet
        {
            get { return Translate(TranslationId.AudioOptions_SoundBet); }
        }

        public static string AudioOptions_SoundCheck
        {
            get { return Translate(TranslationId.AudioOptions_SoundCheck); }
        }

        public static string AudioOptions_SoundClick
        {
            get { return Translate(TranslationId.AudioOptions_SoundClick); }
        }

        public static string AudioOptions_SoundDeal
        {
            get { return Translate(TranslationId.AudioOptions_SoundDeal); }
        }

        public static string AudioOptions_SoundFold
        {
            get { return Translate(TranslationId.AudioOptions_SoundFold); }
        }

        public static string AudioOptions_SoundLargeStack
        {
            get { return Translate(TranslationId.AudioOptions_SoundLargeStack); }
        }

        public static string AudioOptions_SoundSmallStack
        {
            get { return Translate(TranslationId.AudioOptions_SoundSmallStack); }
        }

        public static string AudioOptions_SoundPlayerTurn
        {
            get { return Translate(TranslationId.AudioOptions_SoundPlayerTurn); }
        }

        public static string AudioOptions_SoundRaise
        {
            get { return Translate(TranslationId.AudioOptions_SoundRaise); }
        }

        public static string AudioOptions_SoundTimeOut
        {
            get { return Translate(TranslationId.AudioOptions_SoundTimeOut); }
        }

        public static string AudioOptions_SoundWinner
        {
            get { return Translate(TranslationId.AudioOptions_SoundWinner); }
        }

        /// <summary>
        /// The avatar block holds nine entries. The Simple and Classic names appear in pairs
        /// (TableThemeSimple with TableThemeClassic, ChangeSimple and ReloadSimple with
        /// ApplyClassic), but each still reads its own id with no shared text.
        /// </summary>
        public static string AvatarOptions_ShowAvatarsCheck
        {
            get { return Translate(TranslationId.AvatarOptions_ShowAvatarsCheck); }
        }

        public static string AvatarOptions_SelectAvatar
        {
            get { return Translate(TranslationId.AvatarOptions_SelectAvatar); }
        }

        public static string AvatarOptions_TableThemeSimple
        {
            get { return Translate(TranslationId.AvatarOptions_TableThemeSimple); }
        }

        public static string AvatarOptions_TableThemeClassic
        {
            get { return Translate(TranslationId.AvatarOptions_TableThemeClassic); }
        }

        public static string AvatarOptions_ChangeSimple
        {
            get { return Translate(TranslationId.AvatarOptions_ChangeSimple); }
        }

        public static string AvatarOptions_ReloadSimple
        {
            get { return Translate(TranslationId.AvatarOptions_ReloadSimple); }
        }

        public static string AvatarOptions_ApplyClassic
        {
            get { return Translate(TranslationId.AvatarOptions_ApplyClassic); }
        }

        public static string AvatarOptions_Loading
        {
            get { return Translate(TranslationId.AvatarOptions_Loading); }
        }

        /// <summary>
        /// ApplyClassicSuccessMessage is a fixed string with no parameters. Any detail about what
        /// was applied must come from the caller, not from this property.
        /// </summary>
        public static string AvatarOptions_ApplyClassicSuccessMessage
        {
            get { return Translate(TranslationId.AvatarOptions_ApplyClassicSuccessMessage); }
        }

        /// <summary>
        /// GameOptions_ has four tab headers: General here, then Seating, CustomBuyIn and AutoRebuy
        /// further down. Each tab's entries follow its header in declaration order, which only
        /// helps reading and has no effect on behaviour.
        /// </summary>
        public static string GameOptions_TabHeaderGeneral
        {
            get { return Translate(TranslationId.GameOptions_TabHeaderGeneral); }
        }

        public static string GameOptions_AlwaysAutoPostBlinds
        {
            get { return Translate(TranslationId.GameOptions_AlwaysAutoPostBlinds); }
        }

        public static string GameOptions_AutoFocusGameWindows
        {
            get { return Translate(TranslationId.GameOptions_AutoFocusGameWindows); }
        }

        public static string GameOptions_AlwaysAutoMuck
        {
            get { return Translate(TranslationId.GameOptions_AlwaysAutoMuck); }
        }

        public static string GameOptions_AlwaysWaitForBigBlind
        {
            get { return Translate(TranslationId.GameOptions_AlwaysWaitForBigBlind); }
        }

        /// <summary>
        /// Five chat entries precede three Dealer entries, DealerSilent, DealerSummary and
        /// DealerEverything. These three are separate labels; no ordering or ranking between them
        /// is expressed in this code.
        /// </summary>
        public static string GameOptions_GameChat
        {
            get { return Translate(TranslationId.GameOptions_GameChat); }
        }

        public static string GameOptions_ObserverChat
        {
            get { return Translate(TranslationId.GameOptions_ObserverChat); }
        }

        public static string GameOptions_PlayerChat
        {
            get { return Translate(TranslationId.GameOptions_PlayerChat); }
        }

        public static string GameOptions_TournamentChat
        {
            get { return Translate(TranslationId.GameOptions_TournamentChat); }
        }

        public static string GameOptions_DealerChat
        {
            get { return Translate(TranslationId.GameOptions_DealerChat); }
        }

        public static string GameOptions_DealerSilent
        {
            get { return Translate(TranslationId.GameOptions_DealerSilent); }
        }

        public static string GameOptions_DealerSummary
        {
            get { return Translate(TranslationId.GameOptions_DealerSummary); }
        }

        public static string GameOptions_DealerEverything
        {
            get { return Translate(TranslationId.GameOptions_DealerEverything); }
        }

        public static string GameOptions_TabHeaderSeating
        {
            get { return Translate(TranslationId.GameOptions_TabHeaderSeating); }
        }

        public static string GameOptions_EnableSeatMeHere
        {
            get { return Translate(TranslationId.GameOptions_EnableSeatMeHere); }
        }

        public static string GameOptions_SimpleView
        {
            get { return Translate(TranslationId.GameOptions_SimpleView); }
        }

        public static string GameOptions_ClassicView
        {
            get { return Translate(TranslationId.GameOptions_ClassicView); }
        }

        /// <summary>
        /// Nine table-size labels run from TwoPlayerTable to TenPlayerTable. There is no one-player
        /// entry and no lookup by number. A caller holding a count such as 6 has to select
        /// SixPlayerTable itself, for example with a switch, and must handle counts outside 2 to 10
        /// on its own.
        /// </summary>
        public static string GameOptions_TwoPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_TwoPlayerTable); }
        }

        public static string GameOptions_ThreePlayerTable
        {
            get { return Translate(TranslationId.GameOptions_ThreePlayerTable); }
        }

        public static string GameOptions_FourPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_FourPlayerTable); }
        }

        public static string GameOptions_FivePlayerTable
        {
            get { return Translate(TranslationId.GameOptions_FivePlayerTable); }
        }

        public static string GameOptions_SixPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_SixPlayerTable); }
        }

        public static string GameOptions_SevenPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_SevenPlayerTable); }
        }

        public static string GameOptions_EightPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_EightPlayerTable); }
        }

        public static string GameOptions_NinePlayerTable
        {
            get { return Translate(TranslationId.GameOptions_NinePlayerTable); }
        }

        public static string GameOptions_TenPlayerTable
        {
            get { return Translate(TranslationId.GameOptions_TenPlayerTable); }
        }

        /// <summary>
        /// MaxSeats2 to MaxSeats10 cover the same nine counts as the table labels above, but with
        /// digits in the names. A count of 2 maps to MaxSeats2 and 10 to MaxSeats10. No property
        /// exists for 1 or 11, so a mapping built on these names needs its own fallback.
        /// </summary>
        public static string GameOptions_MaxSeats2
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats2); }
        }

        public static string GameOptions_MaxSeats3
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats3); }
        }

        public static string GameOptions_MaxSeats4
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats4); }
        }

        public static string GameOptions_MaxSeats5
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats5); }
        }

        public static string GameOptions_MaxSeats6
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats6); }
        }

        public static string GameOptions_MaxSeats7
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats7); }
        }

        public static string GameOptions_MaxSeats8
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats8); }
        }

        public static string GameOptions_MaxSeats9
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats9); }
        }

        public static string GameOptions_MaxSeats10
        {
            get { return Translate(TranslationId.GameOptions_MaxSeats10); }
        }

        /// <summary>
        /// PlayerTable has no number in its name, unlike the nine numbered table labels above it.
        /// It passes its own id.
        /// </summary>
        public static string GameOptions_PlayerTable
        {
            get { return Translate(TranslationId.GameOptions_PlayerTable); }
        }

        /// <summary>
        /// Seat labels run from SeatNumberOne to SeatNumberTen, ten in all, spelled out in words
        /// and starting at One. Code that numbers seats from zero must add one before choosing a
        /// label; for example, seat index 0 maps to SeatNumberOne.
        /// </summary>
        public static string GameOptions_SeatNumberOne
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberOne); }
        }

        public static string GameOptions_SeatNumberTwo
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberTwo); }
        }

        public static string GameOptions_SeatNumberThree
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberThree); }
        }

        public static string GameOptions_SeatNumberFour
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberFour); }
        }

        public static string GameOptions_SeatNumberFive
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberFive); }
        }

        public static string GameOptions_SeatNumberSix
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberSix); }
        }

        public static string GameOptions_SeatNumberSeven
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberSeven); }
        }

        public static string GameOptions_SeatNumberEight
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberEight); }
        }

        public static string GameOptions_SeatNumberNine
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberNine); }
        }

        public static string GameOptions_SeatNumberTen
        {
            get { return Translate(TranslationId.GameOptions_SeatNumberTen); }
        }

        /// <summary>
        /// The custom buy-in tab has three NLPL entries (TableMinimum, BigBlinds, TableMaximum) but
        /// only two FL entries, with no FL TableMaximum. Code that builds both sets from one list
        /// of suffixes will find no FL maximum property to call.
        /// </summary>
        public static string GameOptions_TabHeaderCustomBuyIn
        {
            get { return Translate(TranslationId.GameOptions_TabHeaderCustomBuyIn); }
        }

        public static string GameOptions_CustomBuyInAmount
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInAmount); }
        }

        public static string GameOptions_CustomBuyInAmountDescription
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInAmountDescription); }
        }

        /// <summary>
        /// UseCustomBuyInAmount is only the label for the setting. Whether custom amounts are on,
        /// and the values behind the minimum, big-blind and maximum labels, are not stored in this
        /// class.
        /// </summary>
        public static string GameOptions_UseCustomBuyInAmount
        {
            get { return Translate(TranslationId.GameOptions_UseCustomBuyInAmount); }
        }

        public static string GameOptions_CustomBuyInNLPLGames
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInNLPLGames); }
        }

        public static string GameOptions_CustomBuyInNLPLTableMinimum
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInNLPLTableMinimum); }
        }

        public static string GameOptions_CustomBuyInNLPLBigBlinds
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInNLPLBigBlinds); }
        }

        public static string GameOptions_CustomBuyInNLPLTableMaximum
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInNLPLTableMaximum); }
        }

        public static string GameOptions_CustomBuyInFLGames
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInFLGames); }
        }

        public static string GameOptions_CustomBuyInFLTableMinimum
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInFLTableMinimum); }
        }

        public static string GameOptions_CustomBuyInFLBigBlinds
        {
            get { return Translate(TranslationId.GameOptions_CustomBuyInFLBigBlinds); }
        }

        /// <summary>
        /// The auto-rebuy tab repeats the custom buy-in layout: three NLPL entries and two FL
        /// entries, again with no FL TableMaximum. Its ids are distinct from the custom buy-in
        /// ones, so the two tabs do not share text.
        /// </summary>
        public static string GameOptions_TabHeaderAutoRebuy
        {
            get { return Translate(TranslationId.GameOptions_TabHeaderAutoRebuy); }
        }

        public static string GameOptions_AutoRebuyAndAutoTopup
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyAndAutoTopup); }
        }

        public static string GameOptions_AutoRebuyAndAutoTopupDescription
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyAndAutoTopupDescription); }
        }

        public static string GameOptions_UseAutoRebuy
        {
            get { return Translate(TranslationId.GameOptions_UseAutoRebuy); }
        }

        public static string GameOptions_AutoRebuyNLPLGames
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyNLPLGames); }
        }

        public static string GameOptions_AutoRebuyNLPLTableMinimum
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyNLPLTableMinimum); }
        }

        public static string GameOptions_AutoRebuyNLPLBigBlinds
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyNLPLBigBlinds); }
        }

        public static string GameOptions_AutoRebuyNLPLTableMaximum
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyNLPLTableMaximum); }
        }

        public static string GameOptions_AutoRebuyFLGames
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyFLGames); }
        }

        public static string GameOptions_AutoRebuyFLTableMinimum
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyFLTableMinimum); }
        }

        public static string GameOptions_AutoRebuyFLBigBlinds
        {
            get { return Translate(TranslationId.GameOptions_AutoRebuyFLBigBlinds); }
        }

        /// <summary>
        /// UseAutoTopup is a separate label from UseAutoRebuy, although both fall under the single
        /// heading AutoRebuyAndAutoTopup.
        /// </summary>
        public static string GameOptions_UseAutoTopup
        {
            get { return Translate(TranslationId.GameOptions_UseAutoTopup); }
        }

        /// <summary>
        /// Five hand-history entries follow. DaysToKeephandHistories is spelled with a lower-case
        /// "h" in both the property and the id, and callers must match that casing exactly.
        /// </summary>
        public static string HandHistoryOptions_SaveMyHandHistories
        {
            get { return Translate(TranslationId.HandHistoryOptions_SaveMyHandHistories); }
        }

        public static string HandHistoryOptions_HandHistoryFolder
        {
            get { return Translate(TranslationId.HandHistoryOptions_HandHistoryFolder); }
        }

        public static string HandHistoryOptions_Browse
        {
            get { return Translate(TranslationId.HandHistoryOptions_Browse); }
        }

        public static string HandHistoryOptions_OpenFolder
        {
            get { return Translate(TranslationId.HandHistoryOptions_OpenFolder); }
        }

        public static string HandHistoryOptions_DaysToKeephandHistories
        {
            get { return Translate(TranslationId.HandHistoryOptions_DaysToKeephandHistories); }
        }

        /// <summary>
        /// The window options hold two titles, NewWindowOptionsTitle and ArrangeWindowsTitle. Four
        /// entries sit under the first and three buttons under the second, ending with
        /// FourCornersWindowsButton.
        /// </summary>
        public static string WindowsOptions_NewWindowOptionsTitle
        {
            get { return Translate(TranslationId.WindowsOptions_NewWindowOptionsTitle); }
        }

        public static string WindowsOptions_DefaultSizeCheckBox
        {
            get { return Translate(TranslationId.WindowsOptions_DefaultSizeCheckBox); }
        }

        public static string WindowsOptions_SmallestSizeCheckBox
        {
            get { return Translate(TranslationId.WindowsOptions_SmallestSizeCheckBox); }
        }

        public static string WindowsOptions_MinimizeLobbyCheckBox
        {
            get { return Translate(TranslationId.WindowsOptions_MinimizeLobbyCheckBox); }
        }

        public static string WindowsOptions_OpenTablesInMiniView
        {
            get { return Translate(TranslationId.WindowsOptions_OpenTablesInMiniView); }
        }

        public static string WindowsOptions_ArrangeWindowsTitle
        {
            get { return Translate(TranslationId.WindowsOptions_ArrangeWindowsTitle); }
        }

        public static string WindowsOptions_TileWindowsButton
        {
            get { return Translate(TranslationId.WindowsOptions_TileWindowsButton); }
        }

        public static string WindowsOptions_CascadeWindowsButton
        {
            get { return Translate(TranslationId.WindowsOptions_CascadeWindowsButton); }
        }

        public static string WindowsOptions_FourCornersWindowsButton
        {
            get { return Translate(TranslationId.WindowsOptions_FourCornersWindowsButton); }
        }

        /// <summary>
        /// The general options include caption and description pairs for native mode and display
        /// conversion. Each half of a pair has its own id, so a caption can be shown without its
        /// description.
        /// </summary>
        public static string GeneralOptions_TextOptionsTitle
        {
            get { return Translate(TranslationId.GeneralOptions_TextOptionsTitle); }
        }

        public static string GeneralOptions_LanguageCaption
        {
            get { return Translate(TranslationId.GeneralOptions_LanguageCaption); }
        }

        public static string GeneralOptions_DisplayCurrencyCaption
        {
            get { return Translate(TranslationId.GeneralOptions_DisplayCurrencyCaption); }
        }

        public static string GeneralOptions_NativeModeCaption
        {
            get { return Translate(TranslationId.GeneralOptions_NativeModeCaption); }
        }

        public static string GeneralOptions_NativeModeDescription
        {
            get { return Translate(TranslationId.GeneralOptions_NativeModeDescription); }
        }

        public static string GeneralOptions_DisplayConversionCaption
        {
            get { return Translate(TranslationId.GeneralOptions_DisplayConversionCaption); }
        }

        public static string GeneralOptions_DisplayConversionDescription
        {
            get { return Translate(TranslationId.GeneralOptions_DisplayConversionDescription); }
        }

        public static string GeneralOptions_ResetFiltersToDefaults
        {
            get { return Translate(TranslationId.GeneralOptions_ResetFiltersToDefaults); }
        }

        public static string GeneralOptions_NotifierOptionsButton
        {
            get { return Translate(TranslationId.GeneralOptions_NotifierOptionsButton); }
        }

        public static string GeneralOptions_AutoLoginCheckBox
        {
            get { return Translate(TranslationId.GeneralOptions_AutoLoginCheckBox); }
        }

        public static string GeneralOptions_TimeFormatCaption
        {
            get { return Translate(TranslationId.GeneralOptions_TimeFormatCaption); }
        }

        /// <summary>
        /// GeneralOptions_12HourTimeFormat and GeneralOptions_24HourTimeFormat are valid names
        /// because the identifier starts with a letter, even though a digit comes right after the
        /// underscore. The two labels carry no formatting logic of their own.
        /// </summary>
        public static string GeneralOptions_12HourTimeFormat
        {
            get { return Translate(TranslationId.GeneralOptions_12HourTimeFormat); }
        }

        public static string GeneralOptions_24HourTimeFormat
        {
            get { return Translate(TranslationId.GeneralOptions_24HourTimeFormat); }
        }

        /// <summary>
        /// The graphics block opens with an animation heading and five animation titles, then a
        /// Visuals heading with five more entries ending in CustomWindowFrames. These names are
        /// text lookups only; no animation or display setting is read or stored here.
        /// </summary>
        public static string GraphicsOptions_AnimationControl
        {
            get { return Translate(TranslationId.GraphicsOptions_AnimationControl); }
        }

        public static string GraphicsOptions_CardAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_CardAnimationTitle); }
        }

        public static string GraphicsOptions_ChipAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_ChipAnimationTitle); }
        }

        public static string GraphicsOptions_DealerButtonAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_DealerButtonAnimationTitle); }
        }

        public static string GraphicsOptions_GoldCardAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_GoldCardAnimationTitle); }
        }

        public static string GraphicsOptions_GoldChipAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_GoldChipAnimationTitle); }
        }

        public static string GraphicsOptions_Visuals
        {
            get { return Translate(TranslationId.GraphicsOptions_Visuals); }
        }

        public static string GraphicsOptions_BorderColorChangeAnimationTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_BorderColorChangeAnimationTitle); }
        }

        public static string GraphicsOptions_DisplayBetAmountsTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_DisplayBetAmountsTitle); }
        }

        public static string GraphicsOptions_DisplayPotAmountsTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_DisplayPotAmountsTitle); }
        }

        public static string GraphicsOptions_Show4ColorDeckTitle
        {
            get { return Translate(TranslationId.GraphicsOptions_Show4ColorDeckTitle); }
        }

        public static string GraphicsOptions_CustomWindowFrames
        {
            get { return Translate(TranslationId.GraphicsOptions_CustomWindowFrames); }
        }

        /// <summary>
        /// The theme options begin with two tab titles, ThemeCategorySelectionTabTitle and
        /// EditThemeTabTitle, each followed by its buttons and titles. SaveAs and Save are separate
        /// ids, so their wording can differ.
        /// </summary>
        public static string ThemeOptions_ThemeCategorySelectionTabTitle
        {
            get { return Translate(TranslationId.ThemeOptions_ThemeCategorySelectionTabTitle); }
        }

        public static string ThemeOptions_ApplyThemeCategoriesButton
        {
            get { return Translate(TranslationId.ThemeOptions_ApplyThemeCategoriesButton); }
        }

        public static string ThemeOptions_ResetThemeCategoriesButton
        {
            get { return Translate(TranslationId.ThemeOptions_ResetThemeCategoriesButton); }
        }

        public static string ThemeOptions_EditThemeTabTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeTabTitle); }
        }

        public static string ThemeOptions_EditThemeSaveAsButton
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeSaveAsButton); }
        }

        public static string ThemeOptions_EditThemeSaveButton
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeSaveButton); }
        }

        public static string ThemeOptions_EditThemeFeltTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeFeltTitle); }
        }

        public static string ThemeOptions_EditThemeCarpetTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeCarpetTitle); }
        }

        public static string ThemeOptions_EditThemeCardBackTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeCardBackTitle); }
        }

        public static string ThemeOptions_EditThemeCardFaceTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeCardFaceTitle); }
        }

        public static string ThemeOptions_EditThemeApplyOptionsTitle
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeApplyOptionsTitle); }
        }

        /// <summary>
        /// The last entry keeps the mixed spelling EditThemeCategoryCheckBox_Ringgames in both the
        /// property and the id. A new entry can be added anywhere in the class, as long as its
        /// TranslationId member exists under the same name.
        /// </summary>
        public static string ThemeOptions_EditThemeCategoryCheckBox_Ringgames
        {
            get { return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_Ringgames); }
        }
    }
}
