/*
 * Writes a plain-text history of each poker hand to a storage stream and, at the same time, feeds
 * the local player's own actions into a player-statistics tracker. BeginHand opens a new writer
 * through Open, resets the per-hand state and writes a header line. AddSeatState, AddDealerLine,
 * AddChat and AddDealerChat then append translated lines through Add, and EndHand writes the
 * closing lines and flushes. Add flushes on every line only between hands, so lines written during
 * a hand stay buffered until EndHand. When Enabled is false or no writer exists, writing does
 * nothing, but the statistics calls in AddDealerChat still run.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Game.Poker
{
    /// <summary>
    /// Owns the StreamWriter and closes it on Dispose. The statistics object is only referenced,
    /// never disposed here.
    /// </summary>
    public class HandHistoryLog : DisposableBase
    {
        /// <summary>
        /// Used both as the name passed to the storage provider factory and as the category for
        /// warning log entries.
        /// </summary>
        private const string STORAGE_KEY = "HandHistory";
        private const bool IS_NAME_MASKING_ENABLED = false;
        /// <summary>
        /// Set by BeginHand and used by every amount formatter and by AddSeatState's conversion
        /// check, so it only reflects the current table after BeginHand has run.
        /// </summary>
        private CurrencyCode m_Currency;
        private bool m_IsWinLoPotGame;
        /// <summary>
        /// Reset to empty at each BeginHand and filled by AddSeatState when a seat reports IsMe.
        /// Only the EliminateFromTournament branch reads it, to decide whether to write the
        /// placed-elimination line.
        /// </summary>
        private string m_MyPlayerName;
        /// <summary>
        /// Counts WinLoPot events in the current hand. EndHand reads it together with
        /// m_IsWinLoPotGame to decide whether to write the no-low-hand line.
        /// </summary>
        private int m_QtyWinLoPot;
        /// <summary>
        /// Taken from the tournament header in BeginHand and left at zero for ring games. It is
        /// shown as the field size in the elimination and tournament-win lines.
        /// </summary>
        private int m_RegPlayers;
        /// <summary>
        /// Created on the first Open that finds saving allowed, then reused for every later hand.
        /// </summary>
        private TORRILOR.IO.IStorageProvider m_Storage;
        /// <summary>
        /// Null while saving is switched off, after a failed Open, or after Dispose. Add and Flush
        /// both return early on null, so callers never need to check it.
        /// </summary>
        private StreamWriter m_Writer;
        /// <summary>
        /// True from construction until BeginHand writes its header, and true again after EndHand.
        /// While true, each Add is flushed at once; while false, lines are buffered.
        /// </summary>
        private bool m_IsBetweenHands;
        /// <summary>
        /// Indexed by zero-based seat number, with ten slots. Slots hold empty strings rather than
        /// null so that GetPlaceNoByName can call Equals on every entry.
        /// </summary>
        private readonly string[] m_PlayersList;
        /// <summary>
        /// May be null. Every statistics path checks it first, so a log built without stats only
        /// writes text.
        /// </summary>
        private readonly PlayerStats m_PlayerStats;

        /// <summary>
        /// The log starts enabled and in the between-hands state, so lines added before the first
        /// BeginHand are flushed one at a time if a writer exists.
        /// </summary>
        public HandHistoryLog(PlayerStats playerStats)
        {
            m_PlayerStats = playerStats;
            Enabled = true;
            m_IsBetweenHands = true;
            m_PlayersList = new string[10];
            for (var i = 0; i < m_PlayersList.Length; i++)
                m_PlayersList[i] = string.Empty;
        }

        /// <summary>
        /// Closes the writer only on an explicit Dispose. The finalizer path (disposing false) does
        /// not touch the managed writer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Writer != null)
            {
                m_Writer.Close();
                m_Writer = null;
            }
            base.Dispose(disposing);
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// The skin flag "CanStoreHandHistory" is read with true passed as its fallback. If no
        /// poker options profile can be created, the skin flag alone decides; otherwise both must
        /// allow saving. Example: skin true and option false gives false, so Open leaves the writer
        /// null.
        /// </summary>
        private static bool SaveHandHistory
        {
            get
            {
                var gameOptions = TORRILOR.Service.ServiceLocator.Get<GameOptionsManager>()
                    .CreateProfile<PokerGameOptions>();
                var isSkinned = TORRILOR.Skinning.Skin.Current.GetValue<bool>("CanStoreHandHistory", true);

                if (gameOptions == null)
                    return isSkinned;
                return isSkinned && gameOptions.HandHistroy_SaveEnabled;
            }
        }

        /// <summary>
        /// Writes one line through WriteLine. During a hand the 512-character buffer holds the text
        /// until EndHand, a later flush or a full buffer. Any write error is logged and dropped, so
        /// a failing disk never breaks game flow.
        /// </summary>
        public void Add(string str)
        {
            // check to make log is enabled
            if (!Enabled)
                return;

            if (m_Writer == null)
                return;

            try
            {
                m_Writer.WriteLine(str);
                if (m_IsBetweenHands)
                    Flush();
            }
            catch (Exception e)
            {
                Log.Warning("Failed to write hand history -" + e.Message, STORAGE_KEY);
                ExceptionUtil.Swallow(e);
            }
        }

        /// <summary>
        /// For the PLR and CELP chat types the speaker name goes through MaskedName and no suffix
        /// is added. Any other type keeps the raw name and gets a space plus the translated
        /// observer marker, which fills the second slot of the chat template.
        /// </summary>
        public void AddChat(PlayerChatType type, string playerName, string chat)
        {
            var observerChat = string.Empty;

            if (type == PlayerChatType.PLR || type == PlayerChatType.CELP)
            {
                playerName = MaskedName(playerName);
            }
            else
            {
                observerChat = " " + Localization.Translator.Translate(
                    Localization.TranslationId.Game_HandHistory_ChatObserver);
            }

            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_Chat,
                playerName, observerChat, chat));
        }

        /// <summary>
        /// The params are positional. For player actions p[0] is the seat number, p[1] the player
        /// name and p[2] the amount. For board-card events p[0] is a space-separated card list; for
        /// ShowCards p[0] is the name and p[1] the cards. mcRequired is worked out once per call
        /// and is never true for tournament tables. Statistics are recorded only when the seat in
        /// p[0] is the local player's.
        /// </summary>
        public void AddDealerChat(Zones.PokerTableZone zone, DealerChatType dealerChat, params string[] p)
        {
            // If multi-currency required
            var mcRequired = TORRILOR.Service.ServiceLocator.Get<CurrencyConversionService>()
                                 .ConversionRequired(zone.Currency) && !zone.IsTournament;

            switch (dealerChat)
            {
                case DealerChatType.Addon:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerAddon,
                            MaskedName(p[1]), p[2]));
                        break;
                    }
                case DealerChatType.AllIn:
                    {
                        // #0 seatNo, #1 Name, #2 Money
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerAllIn,
                            MaskedName(p[1]), FormatPotAmount(p[2])));

                        // An all-in counts as a raise only when its amount exceeds the current
                        // raise increment. Example: with increment 20, an all-in of 50 records
                        // Raise, while 20 or an unparseable amount (read as 0) records Call.
                        var money = ConvertUtil.ToIntInvariant(p[2], 0);

                        if (money > zone.CurrentTurn.RaiseIncrement)
                            RecordStatisics(zone, p[0], PokerActionType.Raise);
                        else
                            RecordStatisics(zone, p[0], PokerActionType.Call);
                        break;
                    }
                case DealerChatType.Bet:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerBet,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        RecordStatisics(zone, p[0], PokerActionType.Bet);
                        break;
                    }
                case DealerChatType.Bounty:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerBounty,
                            MaskedName(p[1]), FormatPotAmount(p[2]), FormatPotAmountAsLocalCurrency(p[2])));
                        break;
                    }
                case DealerChatType.Call:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerCalls,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        RecordStatisics(zone, p[0], PokerActionType.Call);
                        break;
                    }
                case DealerChatType.Check:
                    {
                        // #0 SeatNo, #1 Name
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerChecks,
                            MaskedName(p[1])));
                        RecordStatisics(zone, p[0], PokerActionType.Check);
                        break;
                    }
                case DealerChatType.CloseTable:
                    {
                        // WriteLine of Environment.NewLine leaves an empty line after the close
                        // message, which separates this block from whatever follows.
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerCloseTable,
                            1));
                        Add(Environment.NewLine);
                        break;
                    }
                case DealerChatType.DisconnectObserver:
                    {
                        // Writes the same close-table text and blank line as the CloseTable
                        // branch.
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerCloseTable,
                            1));
                        Add(Environment.NewLine);
                        break;
                    }
                case DealerChatType.EliminateFromTournament:
                    {
                        // The place is parsed with 0 as the fallback. Only an explicit -1 produces
                        // the no-place elimination line.
                        var place = ConvertUtil.ToIntInvariant(p[2], 0);
                        if (place == -1)
                            Add(Localization.Translator.Translate(
                                Localization.TranslationId.Game_HandHistory_DealerEliminateFromTournamentNoPlace, MaskedName(p[1])));

                        // The placed line is written only for the local player's own elimination
                        // with a parsed place of 0 or more. Example: p[2] "3" for m_MyPlayerName
                        // writes the placed line with the registered-player count; the same event
                        // for another player writes nothing.
                        if (p[1].Equals(m_MyPlayerName) && ConvertUtil.ToIntInvariant(p[2], -1) > -1)
                        {
                            Add(Localization.Translator.Translate(
                                    Localization.TranslationId.Game_HandHistory_DealerEliminateFromTournament,
                                    MaskedName(p[1]), p[2], m_RegPlayers));
                        }

                        break;
                    }
                case DealerChatType.Flop:
                    {
                        // Trailing spaces are trimmed before spaces become commas, so "Ah Kd 7c "
                        // is written as "Ah,Kd,7c" with no trailing comma.
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerFlop, p[0].TrimEnd().Replace(' ', ',')));
                        // Board events use the seat-less overload, which records the street
                        // whenever the local player is seated at this zone.
                        RecordStatisics(zone, PokerActionType.Flop);
                        break;
                    }
                case DealerChatType.Fold:
                    {
                        // #0 SeatNo, #1 Name
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerFolds,
                            MaskedName(p[1])));
                        RecordStatisics(zone, p[0], PokerActionType.Fold);
                        break;
                    }
                case DealerChatType.HoleCards:
                    {
                        // Hole cards start statistics tracking, but only outside simulator mode,
                        // for a local player whose state is at least Playing, and whose first two
                        // cards pass ValidateCards. A new session is started first if one is
                        // needed. If that fails the branch stops, and if the hand itself cannot
                        // start the session is ended.
                        if (m_PlayerStats != null && !m_PlayerStats.SimulatorMode)
                        {
                            var me = zone.GetMe();
                            if ((me != null) && (me.State >= PokerSeatState.Playing))
                                if (ValidateCards(me.Cards))
                                {
                                    if ((m_PlayerStats.IsNewSession()) && !StartPlayerStatsNewSession(zone))
                                        break;

                                    if (!StartPlayerStatsNewHand(zone, me))
                                        m_PlayerStats.EndSession();
                                }
                            
                        }

                        break;
                    }

                case DealerChatType.Join:
                    {
                        // Join matters only in simulator mode, where it hands the zone to the
                        // action simulator. It writes no history line.
                        if (m_PlayerStats != null && m_PlayerStats.SimulatorMode)
                            m_PlayerStats.ActionSimulator.StartNewSession(zone);
                        break;
                    }
                case DealerChatType.Muck:
                    {
                        // #0 SeatNo, #1 Name
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerMucks,
                            MaskedName(p[1])));
                        break;
                    }
                case DealerChatType.PostAnte:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostAnte,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        break;
                    }
                case DealerChatType.PostBB:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostBigBlind,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        break;
                    }
                case DealerChatType.PostDB:
                    {
                        var stakes = zone.TableState.CurrentStakes;
                        // The dead part is the posted total minus the table's low stake. Example:
                        // p[2] "3" with Low 2 gives balance 1, written as 1 and then 2, and both
                        // are repeated in local currency when conversion is required.
                        var balance = ConvertUtil.ToDecimalInvariant(p[2], decimal.Zero) - stakes.Low;
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostDeadBlind,
                            MaskedName(p[1]), FormatPotAmount(balance, false), FormatPotAmount(stakes.Low, false),
                            mcRequired
                            ? Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostDeadBlindLocal,
                                FormatPotAmountAsLocalCurrency(balance), FormatPotAmountAsLocalCurrency(stakes.Low))
                            : string.Empty));
                        break;
                    }
                case DealerChatType.PostSB:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostSmallBlindLocal,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        break;
                    }
                case DealerChatType.BringIn:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerPostBringInLocal,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        break;
                    }
                case DealerChatType.Raise_:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerRaises,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        RecordStatisics(zone, p[0], PokerActionType.Raise);
                        break;
                    }
                case DealerChatType.Rebuy:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerRebuy,
                            MaskedName(p[1]), p[2]));
                        break;
                    }
                case DealerChatType.ReturnBet:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerReturnBet,
                            MaskedName(p[1]), FormatPotAmount(p[2])));
                        break;
                    }
                case DealerChatType.River:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerRiver, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.River);
                        break;
                    }
                case DealerChatType.ShowCards:
                    {
                        // Three shapes are accepted by length: more than two params adds hand info
                        // read from index 2 onward; exactly two gives the name and cards; one
                        // gives the name only. Showdown is recorded in every case.
                        if (p.Length > 2)
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerShowCards,
                                MaskedName(p[0]), p[1], ShowHandInfo(p, 2)));
                        }
                        else if (p.Length > 1)
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerShowCardsNoInfo,
                                MaskedName(p[0]), p[1]));
                        }
                        else
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerShowCardsNoCardInfo,
                                MaskedName(p[0])));
                        }
                        RecordStatisics(zone, PokerActionType.Showdown);
                        break;
                    }
                case DealerChatType.TablePlayerMoved:
                    {
                        // Unlike the other branches, the table-move line passes p[2] and p[0]
                        // straight through without masking.
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerTableMove,
                            p[2], p[0]));
                        break;
                    }
                case DealerChatType.Turn:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerTurn, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.Turn);
                        break;
                    }
                case DealerChatType.WinHiPot:
                    {
                        // Hand info starts at index 4, so it is shown only when there are more
                        // than four params. Otherwise the no-info template is used, with a
                        // local-currency amount only when mcRequired.
                        if (p.Length > 4)
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinHiPot,
                                MaskedName(p[1]), FormatPotAmount(p[2], false), ShowHandInfo(p, 4),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }
                        else
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinHiPotNoInfo,
                                MaskedName(p[1]), FormatPotAmount(p[2], false),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }

                        // A hi-pot win counts as Win for the local player's statistics just like a
                        // plain pot win.
                        RecordStatisics(zone, p[0], PokerActionType.Win);
                        break;
                    }
                case DealerChatType.WinLoPot:
                    {
                        if (p.Length > 3)
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinLoPot,
                                MaskedName(p[1]), FormatPotAmount(p[2], false), ShowHandInfo(p, 4),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }
                        else
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinLoPotNoInfo,
                                MaskedName(p[1]), FormatPotAmount(p[2], false),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }

                        RecordStatisics(zone, p[0], PokerActionType.Win);

                        // Incremented whatever seat won the low pot. EndHand only checks that the
                        // count is non-zero.
                        m_QtyWinLoPot++;
                        break;
                    }
                case DealerChatType.WinPot:
                    {
                        // WinPot chooses the info template when there are at least four params,
                        // and ShowHandInfo reads from index 4.
                        if (p.Length >= 4)
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinPot,
                                MaskedName(p[1]), FormatPotAmount(p[2], false), ShowHandInfo(p, 4),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }
                        else
                        {
                            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinPotNoInfo,
                                MaskedName(p[1]), FormatPotAmount(p[2], false),
                                mcRequired ? FormatPotAmountAsLocalCurrency(p[2]) : string.Empty));
                        }

                        RecordStatisics(zone, p[0], PokerActionType.Win);
                        break;
                    }
                case DealerChatType.WinTournament:
                    {
                        // The place is always written as 1, alongside the registered-player count
                        // taken from BeginHand.
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerWinTournament,
                            MaskedName(p[1]), 1, m_RegPlayers));
                        break;
                    }
                case DealerChatType.ThirdStreet:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerThirdStreet, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.ThirdStreet);
                        break;
                    }
                case DealerChatType.FourthStreet:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerFourthStreet, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.FourthStreet);
                        break;
                    }
                case DealerChatType.FifthStreet:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerFifthStreet, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.FifthStreet);
                        break;
                    }
                case DealerChatType.Vela:
                    {
                        Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_DealerVela, p[0].Replace(' ', ',')));
                        RecordStatisics(zone, PokerActionType.Vela);
                        break;
                    }
            }
        }

        /// <summary>
        /// A seat line is written only for players far enough into the hand: ring seats must be at
        /// least ReadyForNextHand, tournament seats at least Playing, which relies on the order of
        /// PokerSeatState. The name is stored at its seat index for GetPlaceNoByName. The
        /// conversion check uses m_Currency, so this should follow BeginHand.
        /// </summary>
        public void AddSeatState(Actors.PokerPlayer player, int dealerPlace, bool isTournament)
        {
            if (!Enabled)
                return;

            if (!isTournament && player.State < PokerSeatState.ReadyForNextHand)
                return;
            if (isTournament && player.State < PokerSeatState.Playing)
                return;

            m_PlayersList[player.SeatNo] = player.PlayerName;

            if (player.IsMe)
                m_MyPlayerName = player.PlayerName;

            // If multi-currency required
            var mcRequired = TORRILOR.Service.ServiceLocator.Get<CurrencyConversionService>()
                                 .ConversionRequired(m_Currency) && !isTournament;

            // The seat number is printed one-based. The amount appears first in native format;
            // when conversion is required, the same amount with its currency code follows in
            // parentheses.
            Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_SeatState,
                player.SeatNo + 1, MaskedName(player.PlayerName, player.SeatNo),
                player.Money.ToString(CurrencyFormat.ForceNative), string.Empty,
                mcRequired ? string.Format(" ({0})", player.Money.ToString(CurrencyFormat.ForceNativeWithCode)) : string.Empty));
        }

        /// <summary>
        /// dealerPlace is zero-based and printed one-based, so 0 becomes "Dealer: Seat 1". Unlike
        /// the other lines, this text is not translated.
        /// </summary>
        public void AddDealerLine(int dealerPlace)
        {
            if (!Enabled)
                return;

            Add(string.Format("Dealer: Seat {0}", dealerPlace + 1));
        }

        /// <summary>
        /// Open runs first, so any previous hand's writer is closed and a new stream is made from
        /// the table header. The per-hand state and the seat list are cleared next. If a header
        /// cast fails, the method returns with m_IsBetweenHands still true, so no header line is
        /// written and later lines are flushed one at a time.
        /// </summary>
        public void BeginHand(Zones.PokerTableZone zone, string handid)
        {
            // Make sure log is enabled
            if (!Enabled)
                return;

            Open(zone.Header);

            m_MyPlayerName = string.Empty;
            m_QtyWinLoPot = 0;
            m_IsWinLoPotGame = false;
            m_RegPlayers = 0;

            // clear players list
            for (var i = 0; i < m_PlayersList.Length; i++) m_PlayersList[i] = string.Empty;

            var header = zone.Game.Header as PokerGameHeader;
            DebugUtil.AssertNotNull(header);
            if (header == null)
                return;

            string description;

            if (header is TournamentHeader)
            {
                // Tournament hands format every amount in this log with the XXX currency code
                // rather than the header currency.
                m_Currency = CurrencyCode.XXX;

                var tHeader = header as TournamentHeader;
                var tTable = zone.Header as TournamentTableHeader;

                DebugUtil.AssertNotNull(tTable);
                if (tTable == null)
                    return;

                m_RegPlayers = tHeader.RegisteredPlayers;
                description = tHeader.Description;
                // Example tournament header: description, " T" plus ID, entry type, "$" buy-in
                // plus "$" fee, max seats, table ID, then the stakes, giving "Desc T12 -- type --
                // $10 + $1 -- 9 Max -- Table 4 -- 0/10/20".
                description = description + " T" + tHeader.TournamentID;
                description = description + " -- " + tHeader.Entry.EntryType;
                description = description + " -- $" + tHeader.Entry.EntryBuyIn;
                description = description + " + $" + tHeader.Entry.EntryFee;
                description = description + " -- " + header.MaxSeats + " Max";
                description = description + " -- Table " + tTable.TableID;
                // Telesina tables show only the ante; other games show ante, small blind and low
                // stake separated by slashes.
                if (header.GameType == PokerGameType.Telesina)
                    description += string.Format(" -- {0}", zone.TableState.CurrentStakes.Ante);
                else
                    description += string.Format(" -- {0}/{1}/{2}", zone.TableState.CurrentStakes.Ante,
                        zone.TableState.CurrentStakes.SmallBlind, zone.TableState.CurrentStakes.Low);
            }
            else
            {
                m_Currency = header.Currency;
                var rHeader = header as RingGameHeader;

                DebugUtil.AssertNotNull(rHeader);
                if (rHeader == null)
                    return;

                description = rHeader.TableName;
                description = description + " -- " + FormatUtil.FormatStake(rHeader.Stakes, rHeader.Limit);
            }

            // add game type
            switch (header.Limit)
            {
                // Any limit type other than NoLimit and PotLimit is labelled FL.
                case PokerLimitType.NoLimit:
                    description += " NL";
                    break;
                case PokerLimitType.PotLimit:
                    description += " PL";
                    break;
                default:
                    description += " FL";
                    break;
            }

            switch (header.GameType)
            {
                case PokerGameType.Omaha:
                    description += " Omaha";
                    break;
                case PokerGameType.OmahaHiLo:
                    // OmahaHiLo is the only game type that arms the no-low-hand check in EndHand.
                    m_IsWinLoPotGame = true;
                    description += " OmahaHiLo";
                    break;
                case PokerGameType.Telesina:
                    description += " Telesina";
                    break;
                default:
                    // Any game type not listed, including plain Hold'em, is labelled Hold'em.
                    description += " Hold'em";
                    break;
            }

            // The timestamp comes from the local clock in a fixed year-first 24-hour format, not
            // from the server.
            description = description + " -- " + DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss");

            // Cleared just before the header line so that the header and every line of the hand
            // are buffered until EndHand.
            m_IsBetweenHands = false;

            Add(string.Format("Hand#{0} - {1}", handid, description));
        }

        /// <summary>
        /// The between-hands guard makes a second EndHand, or one with no BeginHand before it,
        /// write nothing. Enabled is not checked here, but Add and Flush check it.
        /// </summary>
        public void EndHand()
        {
            if (m_IsBetweenHands == true)
                return;

            // Example: an OmahaHiLo hand that ends with no WinLoPot event gets the translated
            // no-low-hand line before the blank separator.
            if(m_QtyWinLoPot == 0 && m_IsWinLoPotGame)           
                Add(Localization.Translator.Translate(Localization.TranslationId.Game_HandHistory_NoLowHand));

            Add(Environment.NewLine);
            Flush();
            m_IsBetweenHands = true;
        }

        /// <summary>
        /// Scans the ten seat slots in order and returns the first zero-based seat whose stored
        /// name matches exactly, or -1 if none matches.
        /// </summary>
        public int GetPlaceNoByName(string name)
        {
            for (var i = 0; i < m_PlayersList.Length; i++)
            {
                if (m_PlayersList[i].Equals(name))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Pushes buffered text to the stream. It does nothing when disabled or without a writer,
        /// and errors are logged and dropped just as in Add.
        /// </summary>
        private void Flush()
        {
            // check to make log is enabled
            if (!Enabled)
                return;

            if (m_Writer == null)
                return;

            try
            {
                m_Writer.Flush();
            }
            catch (Exception e)
            {
                Log.Warning("Failed to write hand history -" + e.Message, STORAGE_KEY);
                ExceptionUtil.Swallow(e);
            }
        }

        /// <summary>
        /// Used for action amounts, which always carry the currency code.
        /// </summary>
        private string FormatPotAmount(string value)
        {
            return FormatPotAmount(value, true);
        }

        private string FormatPotAmount(string value, bool appendLocalCurrency)
        {
            var d = ConvertUtil.ToDecimalInvariant(value, decimal.Zero);
            return FormatPotAmount(d, appendLocalCurrency);
        }

        /// <summary>
        /// With appendLocalCurrency the amount is formatted with its code, otherwise in native
        /// format only.
        /// </summary>
        private string FormatPotAmount(decimal value, bool appendLocalCurrency)
        {
            return FormatUtil.FormatCurrency(m_Currency, value,
                appendLocalCurrency ? CurrencyFormat.ForceNativeWithCode : CurrencyFormat.ForceNative);
        }

        private string FormatPotAmountAsLocalCurrency(string value)
        {
            var d = ConvertUtil.ToDecimalInvariant(value, decimal.Zero);
            return FormatPotAmountAsLocalCurrency(d);
        }

        /// <summary>
        /// Wraps the coded amount in parentheses so it can follow a native amount in the win and
        /// dead-blind lines.
        /// </summary>
        private string FormatPotAmountAsLocalCurrency(decimal value)
        {
            return string.Format("({0})", FormatUtil.FormatCurrency(m_Currency, value, CurrencyFormat.ForceNativeWithCode));
        }

        /// <summary>
        /// Both overloads return the name unchanged; the seat number is ignored.
        /// </summary>
        public string MaskedName(string name)
        {
            return name;
        }

        public string MaskedName(string name, int seatNo)
        {
            return name;
        }

        /// <summary>
        /// Each call closes the current writer before creating a stream for the given header, so
        /// only one stream is open at a time. When saving is not allowed, the writer stays null and
        /// every Add does nothing. A failure anywhere is logged and swallowed, also leaving the
        /// writer null.
        /// </summary>
        private void Open(TORRILOR.Model.ZoneHeader header)
        {
            try
            {
                if (m_Writer != null)
                {
                    m_Writer.Close();
                    m_Writer = null;
                }

                if (SaveHandHistory)
                {
                    if (m_Storage == null)
                        m_Storage = TORRILOR.IO.StorageProviderFactory.Instance.Create(STORAGE_KEY,
                            IO.StorageProviderFactory.StorageType.HandHistory);

                    var encoding = new UTF8Encoding(true, false);
                    // AutoFlush is off and the buffer is 512 characters, which is what makes the
                    // between-hands flushing in Add and EndHand matter.
                    m_Writer = new StreamWriter(m_Storage.Create(header), encoding, 512) { AutoFlush = false };

                    var byteOrderMark = new char[] { '\u00EF', '\u00BB', '\u00BF' };
                    //Write an extra Byte order header if it doesn't already exist.
                    if (m_Writer.BaseStream.Length == 0)
                        m_Writer.Write(byteOrderMark);
                }
            }
            catch (Exception e)
            {
                Log.Warning("Failed to write hand history -" + e.Message, STORAGE_KEY);
                ExceptionUtil.Swallow(e);
            }
        }

        /// <summary>
        /// Used for street and showdown events, which are not tied to a seat. It records whenever
        /// the local player is present at the zone and statistics are live.
        /// </summary>
        private void RecordStatisics(Zones.PokerTableZone zone, PokerActionType action)
        {
            if (m_PlayerStats == null || m_PlayerStats.SimulatorMode)
                return;

            var me = zone.GetMe();
            if (me != null)
                m_PlayerStats.AddNewAction(action);
        }

        /// <summary>
        /// Records only when the parsed seat equals the local player's seat. An unparseable seat
        /// becomes -1 and records nothing.
        /// </summary>
        private void RecordStatisics(Zones.PokerTableZone zone, string seatNo, PokerActionType action)
        {
            if (m_PlayerStats == null || m_PlayerStats.SimulatorMode)
                return;

            var me = zone.GetMe();
            var no = ConvertUtil.ToIntInvariant(seatNo, -1);
            if (me != null && no != -1 && me.SeatNo == no)
                m_PlayerStats.AddNewAction(action);
        }

        private static string ShowHandInfo(string[] p, int index)
        {
            return HandInfo.ShowHandInfo(p, index);
        }

        /// <summary>
        /// Builds the hand record from the ranks of the first two cards and a suited flag of 1 or
        /// 0. An Unknown position returns false, which makes the HoleCards branch end the session.
        /// On success PreFlop is recorded as the first action, and any exception is logged and
        /// turned into false.
        /// </summary>
        private bool StartPlayerStatsNewHand(Zones.PokerTableZone zone, Actors.PokerPlayer me)
        {
            try
            {
                var playerHand = new PlayerHand();
                playerHand.HoleCard[0] = me.Cards[0].Rank;
                playerHand.HoleCard[1] = me.Cards[1].Rank;
                playerHand.Suited = (me.Cards[0].Suit == me.Cards[1].Suit) ? (byte)1 : (byte)0;
                playerHand.PlayerPosition = m_PlayerStats.GetPlayerPositionType(zone);

                if (playerHand.PlayerPosition == PlayerPositionType.Unknown)
                    return false;

                m_PlayerStats.StartHand(playerHand);
                m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Player statistics error: Failed to start new hand.");
                System.Diagnostics.Trace.WriteLine(string.Format("Player statistics error: Failed to start new hand"));
                ExceptionUtil.Swallow(e);
            }
            return false;
        }

        /// <summary>
        /// Ring sessions use the table name and ID, the header currency and a buy-in taken from the
        /// zone. Tournament and SitAndGo sessions use the description, tournament ID, entry type
        /// and the tournament header's buy-in. Any other event type, a non-poker header or an
        /// exception returns false, and no session is started.
        /// </summary>
        private bool StartPlayerStatsNewSession(Zones.PokerTableZone zone)
        {
            try
            {
                var header = zone.Game.Header as PokerGameHeader;
                if (header == null)
                    return false;

                var playerSession = new PlayerSession();
                playerSession.EventType = zone.GameEventType;
                playerSession.GameType = header.GameType;
                playerSession.LimitType = header.Limit;
                playerSession.MaxPlayersPerTable = header.MaxSeats;
                playerSession.StartTime = DateTime.Now;

                switch (playerSession.EventType)
                {
                    case PokerEventType.Ring:
                        var rHeader = (RingGameHeader)header;
                        playerSession.SetTableDescription(rHeader.TableName, rHeader.TableID);
                        playerSession.SetCurrencyType(header.Currency);
                        playerSession.SetBuyin(zone);
                        break;
                    case PokerEventType.Tournament:
                    case PokerEventType.SitAndGo:
                        var tHeader = (TournamentHeader)header;
                        playerSession.SetTableDescription(tHeader.Description, tHeader.TournamentID);
                        playerSession.SetCurrencyType(tHeader.Entry.EntryType);
                        playerSession.SetBuyin(tHeader);
                        break;
                    default:
                        return false; // unknown event type
                }

                m_PlayerStats.StartSession(playerSession);
                return true; // success
            }
            catch (Exception e)
            {
                Log.Error(e, "Player statistics error: Failed to start new session.");
                System.Diagnostics.Trace.WriteLine(string.Format("Player statistics error: Failed to start new session"));
                ExceptionUtil.Swallow(e);
            }
            return false;
        }

        /// <summary>
        /// Accepts a collection only if it holds at least two cards whose first two ranks lie from
        /// Two to Ace inclusive, relying on the order of the Rank enum. StartPlayerStatsNewHand
        /// reads exactly those two cards.
        /// </summary>
        private static bool ValidateCards(CardCollection cards)
        {
            return (cards.Count >= 2)
                   && (cards[0].Rank <= Rank.Ace)
                   && (cards[1].Rank <= Rank.Ace)
                   && (cards[0].Rank >= Rank.Two)
                   && (cards[1].Rank >= Rank.Two);
        }
    }
}
