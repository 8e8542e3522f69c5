using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Model;
using TORRILOR.Game;
using TORRILOR.Service;
using TORRILOR.Lobby;
using TORRILOR.Net;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;

namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// Base class for a poker game controller.  Maps the various callbacks
    /// generated from the network messages into events that can be used 
    /// by the view/visualizer.
    /// </summary>
    public abstract class PokerGameController : BaseGameController
    {
        #region Public Events

        /// <summary>
        /// Invoked when the server tells us the current player's state.
        /// </summary>
        public event TablePlayerTurnEvent OnTablePlayerTurn;

        /// <summary>
        /// Invoked when the server tells us another player's state.
        /// </summary>
        public event TableSeatStateEvent OnTableSeatState;

        /// <summary>
        /// Invoked when the message sending all seat states is completed
        /// </summary>
        public event TableEvent OnTableSeatStateCompleted;

        /// <summary>
        /// Invoked when the message sending all seat states is begin
        /// </summary>
        public event TableEvent OnTableSeatStateBegin;

        /// <summary>
        /// Invoked when the server tells us that our buy-in request was accepted.
        /// </summary>
        public event TableSeatReservedEvent OnTableSeatReserved;

        /// <summary>
        /// Invoked when the server tells us that our call to 'RequestSeat' failed for some reason.
        /// </summary>
        public event TTableSeatReqDenied OnTableReqSeatDenied;
        
        /// <summary>
        /// Invoked when the server tells us that we have left the table
        /// </summary>
        public event TableEvent OnPlayerLeave;

        /// <summary>
        /// Invoked when the server ask us about muck cards
        /// </summary>
        public event TTablePlayerQueryMuck OnTableQueryMuck;

        /// <summary>
        /// Invoked when the server told us about the result of player show cards
        /// </summary>
        public event TablePlayerShowCardsEvent OnTableShowCards;

        /// <summary>
        /// Invoked when the server tells us that a new hand started
        /// </summary>
        public event TableHandEvent OnTableHandStart;

        /// <summary>
        /// Invoked when the server tells us one hand end
        /// </summary>
        public event TableHandEvent OnTableHandEnd;

        /// <summary>
        /// Invoked when the server tells us show down start with information of winners and losers
        /// </summary>
        public event TTableStartShowDown OnTableStartShowDown;

        /// <summary>
        /// Invoked when the server told us about the result of show down
        /// </summary>
        public event TTableShowDownEvent OnTableShowDown;

        /// <summary>
        /// Invoked when the server told us that we need to change the skin to next phase's skin 
        /// </summary>
        public event TableEvent OnTableDealCards;       

        /// <summary>
        /// Invoked when the server gave us the initial table state.  This message will be sent to us, for example
        /// when we have reconected to a table that is already in progress.
        /// </summary>
        public event TableStateEvent OnTableState;

        /// <summary>
        /// Invoked when the server reports the mucked cards of a hand.
        /// </summary>
        public event TableHandMuckedCardsEvent OnTableHandMuckedCards;

        /// <summary>
        /// Invoked when the server tells us the player CP balance.
        /// </summary>
        public event TTablePlayerCPBalance OnTablePlayerCPBalance;

        /// <summary>
        /// Invoked when the server tells us some error happend
        /// </summary>
        public event TNotifyTableError OnTableError;

        /// <summary>
        /// Invoked when the server has completed the initial handshake regarding joining a table.
        /// </summary>
        public event TableEvent OnTableConnected;

        /// <summary>
        /// Broadcasted by server to all users to inform hostname and port the switch.
        /// </summary>
        public event SwitchHostEvent OnSwitchHost;

        /// <summary>
        /// Invoked when the server has a message from the dealer.
        /// </summary>
        public event TDealerChatEvent OnTableDealerChat;
        
        /// <summary>
        /// Invoked when other players send a table chat.
        /// </summary>
        public event TPlayerChatEvent OnTablePlayerChat;

        /// <summary>
        /// Invoked when you have re-bought into the table or cancelled.
        /// </summary>
        public event TablePlayerRebuyStatusEvent OnTablePlayerRebuyStatus;

        /// <summary>
        /// Invoked when the server removes you from the round because you have asked to leave next time the big blind passes.
        /// </summary>
        public event TableEvent OnTablePlayerRoundBye;

        /// <summary>
        /// Invoked when the connection with the table has been lost for whatever reason.
        /// </summary>
        public event TableEvent OnTableDisconnect;
        
        /// <summary>
        /// Invoked when the table has been paused for a break.
        /// </summary>
        public event TableBreakEvent OnTableInBreak;
        
        /// <summary>
        /// Invoked when you have been entered into the next round.
        /// </summary>
        public event TableEvent OnTableWaitRoundStart;
        
        /// <summary>
        /// Invoked when the tournament you are seated at has not yet started.
        /// </summary>
        public event TableEvent OnTableWaitTournamentStart;
        
        /// <summary>
        /// Invoked when you are sitting out until the break has finished.
        /// </summary>
        public event TableBreakEvent OnTableWaitBreakStart;
        
        /// <summary>
        /// Invoked when we receive information about the room statistics.
        /// </summary>
        public event TableStatisticsEvent OnTableStatistics;

        /// <summary>
        /// Invoked when a tournament player has been eliminated and report rank
        /// </summary>
        public event TableTournamentStatistics OnTableTournamentStatistics;

        /// <summary>
        /// Invoked when a table is ready
        /// </summary>
        public event TableTournamentInfo OnTableTournamentInfo;

        /// <summary>
        /// Invoked when a tournament player try to re-enter (from regs list)
        /// </summary>
        public event TableTournamentReEnter OnTableTournamentReEnter;

		/// <summary>
        /// Invoked when we received a IMessage that we didn't explicitly handle.
        /// </summary>
        /// <remarks>
        /// A place for the current visualizer to try and capture messages that 
        /// were not explicitly handled.
        /// </remarks>
        public event MsgEvent OnRecIMsg;

        #endregion

        #region Public Types

        /// <summary>
        /// Class that defines all session data for the lobby session
        /// </summary>
        protected class PokerSessionData : SessionData
        {
            /// <summary>
            /// True only between a TableConnected message and whatever resets it; the public
            /// IsTableConnected property reads this flag and returns false when no session data
            /// exists.
            /// </summary>
            public bool IsTableConnected { get; set; }
            public decimal LoStake { get; set; }
            public decimal HiStake { get; set; }
            public decimal SmallBlind { get; set; }
            public decimal Ante { get; set; }
            /// <summary>
            /// The big blind is not stored separately: it always equals LoStake, so any code that
            /// updates the low stake also changes the big blind.
            /// </summary>
            public decimal BigBlind { get { return LoStake; } }
            public string TableName { get; set; }
            public bool TableMovedFlag { get; set; }
            public bool RoundByeFlag { get; set; }

            /// <summary>
            /// Backing field for TableID; it starts at 0, so the constructor's first assignment of
            /// -1 leaves LastTableID at 0.
            /// </summary>
            long m_TableID;
            public long TableID
            {
                get { return m_TableID; }
                // Every assignment shifts the old value into LastTableID, even when the new value
                // is the same. For example, setting 7 while the ID is 3 gives TableID 7 and
                // LastTableID 3; setting 7 again gives LastTableID 7.
                set
                {
                    LastTableID = m_TableID;
                    m_TableID = value;
                }
            }

            public long LastTableID { get; set; }

            public decimal MinBuyIn { get; set; }
            public decimal MaxBuyIn { get; set; }
            public PokerLimitType LimitType { get; set; }
            public int MaxPlayers { get; set; }
            public PokerGameType GameType { get; set; }
            public CurrencyCode CurrencyCode { get; set; }

            /// <summary>
            /// Full hand identifier; it is empty when no hand has been reported yet.
            /// </summary>
            public string CurHandID { get; set; }
            /// <summary>
            /// The last two characters of CurHandID. It is updated only when the ID is longer than
            /// two characters, so a shorter ID leaves the previous short value in place.
            /// </summary>
            public string CurHandIDShort { get; set; }

            /// <summary>
            /// Backing field for PlayerSeatNo; it starts at 0, so the constructor's -1 assignment
            /// leaves LastPlayerSeatNo at 0 rather than -1.
            /// </summary>
            int m_PlayerSeatNo;
            /// <summary>
            /// -1 means the local player holds no seat. Like TableID, each assignment copies the
            /// previous value into LastPlayerSeatNo, so repeated resets to -1 overwrite the
            /// remembered seat.
            /// </summary>
            public int PlayerSeatNo
            {
                get { return m_PlayerSeatNo; }
                set
                {
                    LastPlayerSeatNo = m_PlayerSeatNo;
                    m_PlayerSeatNo = value;
                }
            }

            public int LastPlayerSeatNo { get; set; }

            public bool EnableAutoRebuy { get; set; }

            /// <summary>
            /// Defaults to 100 here and when the server omits or fails to parse the value in
            /// TableConnected or HandEnd.
            /// </summary>
            public int AutoTopupThreshold { get; set; }

            /// <summary>
            /// Null whenever no buy-in is pending. It is set only by a valid, non-tournament seat
            /// reservation and cleared on buy-in, cancel, leave, connect and seat denial.
            /// </summary>
            public BuyinInfo? ActiveBuyIn { get; set; }

            public TableState TableState { get; set; }
            /// <summary>
            /// The setter is private, so the array identity never changes; handlers replace
            /// individual slots instead.
            /// </summary>
            public PlayerState[] PlayerStates { get; private set; }

            public PokerSessionData()
                : base()
            {
                // The seat is set before the table ID, and both setters record a "last" value, so
                // the initial last values are the field defaults of 0.
                PlayerSeatNo = -1;
                TableID = -1;
                EnableAutoRebuy = false;
                AutoTopupThreshold = 100;
                CurHandID = CurHandIDShort = string.Empty;
                ActiveBuyIn = null;
                IsTableConnected = false;
                TableState = new TableState();
                
                // A fixed ten-slot array indexed directly by seat number. Seat numbers from the
                // server must therefore fall in 0..9.
                PlayerStates = new PlayerState[10];
                // Every slot is pre-filled so readers never see a null entry before the first
                // seat-state message arrives.
                for (int i = 0; i < PlayerStates.Length; ++i)
                    PlayerStates[i] = new PlayerState();
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Channel specific to this class for logging purposes.
        /// </summary>
        LogChannel m_LobbyLog;

        #endregion

        #region Public Properties

        /// <summary>
        /// Channel specific to this class for logging purposes.
        /// </summary>
        public LogChannel LogChannel
        {
            get { return m_LobbyLog; }
        }

        /// <summary>
        /// The SessionData for the lobby.  Derived types will override this to provide
        /// it's specific type of session data.
        /// </summary>
        protected abstract PokerSessionData SessionData { get; }

        /// <summary>
        /// Returns true if the we're connected to a table host, false otherwise.
        /// </summary>
        public bool IsTableConnected
        {
            // Guards against derived types that have not created their session data yet. The other
            // properties dereference SessionData without this check.
            get
            {
                if (SessionData == null)
                    return false;

                return SessionData.IsTableConnected;
            }
        }

        /// <summary>
        /// Gets the last player seat number.
        /// </summary>
        /// <value>The last player seat number.</value>
        public int LastPlayerSeatNo
        {
            // Reflects the seat held before the most recent PlayerSeatNo assignment, not
            // necessarily the last real seat.
            get { return SessionData.LastPlayerSeatNo; }
        }

        /// <summary>
        /// Gets the player seat no.
        /// </summary>
        /// <value>The player seat no.</value>
        public int PlayerSeatNo
        {
            get { return SessionData.PlayerSeatNo; }
        }

        /// <summary>
        /// The id that identifies the table we last connected to, for the purposes of switching tables.
        /// </summary>
        public long TableId
        {
            get { return SessionData.TableID; }
        }

        /// <summary>
        /// Last TableID instance
        /// </summary>
        public long LastTableId
        {
            get { return SessionData.LastTableID; }
        }

        /// <summary>
        /// Get or Set the value of tablemoved flag
        /// </summary>
        public bool TableMovedFlag
        {
            get { return SessionData.TableMovedFlag; }
            set { SessionData.TableMovedFlag = value; }
        }

        /// <summary>
        /// Gets the value of player is roundbye (waiting) flag
        /// </summary>
        public bool RoundByeFlag
        {
            get { return SessionData.RoundByeFlag; }
        }

        /// <summary>
        /// Active buyin information.
        /// </summary>
        public BuyinInfo? ActiveBuyIn
        {
            get { return SessionData.ActiveBuyIn; }
        }

        /// <summary>
        /// The high stake of this table.
        /// </summary>
        public decimal HiStake
        {
            get { return SessionData.HiStake; }
        }

        /// <summary>
        /// The low stake of this table.
        /// </summary>
        public decimal LowStake
        {
            get { return SessionData.LoStake; }
        }

        /// <summary>
        /// The small blind of this table.
        /// </summary>
        public decimal SmallBlind
        {
            get { return SessionData.SmallBlind; }
        }

        /// <summary>
        /// The ante of this table.
        /// </summary>
        public decimal Ante
        {
            get { return SessionData.Ante; }
        }

        /// <summary>
        /// Flag if rebuy ability is enabled
        /// </summary>
        public bool EnableAutoRebuy
        {
            get { return SessionData.EnableAutoRebuy; }
        }

        /// <summary>
        /// Auto Reload threshold
        /// </summary>
        public int AutoTopupThreshold
        {
            get { return SessionData.AutoTopupThreshold; }
        }

        /// <summary>
        /// Retrieves the current minimum buy-in allowed.
        /// </summary>
        public decimal MinBuyIn
        {
            get { return SessionData.MinBuyIn; }
        }

        /// <summary>
        /// Retrieves the current maximum buy-in allowed.
        /// </summary>
        public decimal MaxBuyIn
        {
            get { return SessionData.MaxBuyIn; }
        }

        /// <summary>
        /// Retrieves the current big blind.
        /// </summary>
        public decimal BigBlind
        {
            get { return SessionData.BigBlind; }
        }

        /// <summary>
        /// If a hand is in play the hand id is returned, otherwise an empty string in returned.
        /// </summary>
        public string CurHandID
        {
            get { return SessionData.CurHandID; }
        }

        /// <summary>
        /// Returns a sort form of 'CurHandID'
        /// </summary>
        public string CurHandIDShort
        {
            get { return SessionData.CurHandIDShort; }
        }

        /// <summary>
        /// Returns an entire struct holding all info about the current state of table, initialized to default values.
        /// </summary>
        /// <returns></returns>
        public TableState TableState
        {
            get { return SessionData.TableState; }
        }

        /// <summary>
        /// Returns an array of player state, has all items initialized to default values.
        /// </summary>
        /// <returns></returns>
        public PlayerState[] PlayerStates
        {
            get { return SessionData.PlayerStates; }
        }

        /// <summary>
        /// Returns an enum indicating the type of poker fame in play - normal (casino) or telesina.
        /// </summary>
        /// <returns></returns>
        public PokerGameType CurrentPokerGameType
        {
            get { return SessionData.GameType; }
        }

        #endregion

        #region Constructors

        public PokerGameController()
            : base()
        {
        }
        #endregion

        #region Public Methods
        public override void Initialize(Zone area)
        {
            base.Initialize(area);
            // The log channel exists only after Initialize, so LogChannel returns null before it
            // runs.
            m_LobbyLog = Log.FindOrCreate("PokerGameController - " + area.Header.Title);
        }

        public override void ExecuteGameCommand(GameCommand cmd, params object[] args)
        {
            // Commands are dropped silently while the session is disconnected, including the ones
            // that would reach the base class.
            if (SessionState.IsConnected == false)
                return;

            if (cmd is Poker_RequestSeatCmd)
            {
                var rsCmd = ((Poker_RequestSeatCmd)cmd);
                // A seat request while already seated does not ask for a second seat; it only
                // resends the player state.
                if (SessionData.PlayerSeatNo == -1)
                {
                    int seatNo = rsCmd.SeatNo;
                    Send_RequestSeat(seatNo);
                }
                else
                {
                    Send_PlayerUpdateState();
                }
            }
            else if (cmd is Poker_BuyInCmd)
            {
                // The pending reservation is cleared before sending, so the UI stops treating the
                // buy-in as outstanding even before the server answers.
                SessionData.ActiveBuyIn = null;
                Send_BuyIn(((Poker_BuyInCmd)cmd).Amount, ((Poker_BuyInCmd)cmd).BuyInType);
                Send_PlayerUpdateState();
            }
            else if (cmd is Poker_CancelBuyInCmd)
            {
                // The seat and table state are reset only if a buy-in was actually pending. The
                // state update is sent either way.
                var curBuyin = SessionData.ActiveBuyIn;
                if (curBuyin != null)
                {
                    // clear out our active buyin
                    SessionData.ActiveBuyIn = null;
                    SessionData.PlayerSeatNo = -1;
                    // The table state keeps its own copy of the local seat number, so it must be
                    // reset alongside SessionData before listeners are told.
                    SessionData.TableState.MySeatNo = -1;
                    if (OnTableState != null)
                        OnTableState(SessionData.TableState);
                    Send_CancelBuyIn();
                }
                Send_PlayerUpdateState();
            }
            else if (cmd is Poker_CancelRequestSeatCmd)
            {
                Send_CancelRequestSeat();
            }
            else if (cmd is Poker_CallCmd)
            {
                // The action commands are cast to WithMouseCommand for the pointer position, so
                // every action command type must derive from it or the cast throws.
                Send_Call(((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_CheckCmd)
            {
                Send_Check(((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_BetCmd)
            {
                Send_Bet(((Poker_BetCmd)cmd).Amount, ((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_RaiseCmd)
            {
                Send_Raise(((Poker_RaiseCmd)cmd).Amount, ((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_AllInCmd)
            {
                Send_AllIn(((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_FoldCmd)
            {
                Send_Fold(((WithMouseCommand)cmd).MousePosition);
            }
            else if (cmd is Poker_SitOutCmd)
            {
                Send_SitOut();
            }
            else if (cmd is Poker_SitOutNextHandCmd)
            {
                Send_SitOutNextHand(((Poker_SitOutNextHandCmd)cmd).SitOut);
                Send_PlayerUpdateState();
            }
            else if (cmd is Poker_SitInCmd)
            {
                Send_SitIn();
            }
            else if (cmd is Poker_MuckCardsCmd)
            {
                Send_MuckCards();
            }
            else if (cmd is Poker_ShowCardsCmd)
            {
                Send_ShowCards();
            }
            else if (cmd is Poker_LeaveTableCmd)
            {
                Send_PlayerLeaveTable();
            }
            else if (cmd is Poker_PlayerChatCmd)
            {
                Send_PlayerChat(((Poker_PlayerChatCmd)cmd).ChatMessage);
            }
            else if (cmd is Poker_UpdateStateCmd)
            {
                Send_PlayerUpdateState();
            }
            else if (cmd is Poker_RebuyCmd)
            {
                Send_PlayerRebuyAddon(false, ((Poker_RebuyCmd)cmd).RebuyMultiple, ((Poker_RebuyCmd)cmd).GoldCardInfo);
            }
            else if (cmd is Poker_AddonCmd)
            {
                // Add-on reuses the rebuy message with isAddon true and a multiple of 0.
                Send_PlayerRebuyAddon(true, 0, ((Poker_AddonCmd)cmd).GoldCardInfo);
            }
            else if (cmd is Poker_CancelRebuyCmd)
            {
                Send_PlayerCancelRebuy();
            }
            else if (cmd is Poker_WaitBBCmd)
            {
                Send_PlayerWaitBB();
            }
            else if (cmd is Poker_DisconnectCmd)
            {
                Send_Disconnect();
            }
            else
                base.ExecuteGameCommand(cmd, args);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the players state.
        /// </summary>
        internal void RefreshPlayersState()
        {
            this.Send_PlayerUpdateState();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Central dispatcher. OnRecIMsg sees every message, including handled ones, before the
        /// specific handler runs.
        /// </summary>
        protected override void HandleIMsg(TORRILOR.Net.IMsgReadable msg)
        {
            DebugUtil.AssertNotNull(msg);

            if (OnRecIMsg != null)
                OnRecIMsg(msg);

            // Any exception from a handler is asserted in debug builds and logged, then swallowed,
            // so one malformed message cannot stop later messages being processed.
            try
            {
                switch (msg.MsgID)
                {
                    case TORRILOR.Net.PokerMsg.TableState:
                        Handle_TableState(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableSeatState:
                        Handle_TableSeatState(msg); 
                        break;

                     case TORRILOR.Net.PokerMsg.TableChat:
                        Handle_TablePlayerChat(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableUpdate:
                        Handle_TableUpdate(msg);
                        break;

                     case TORRILOR.Net.PokerMsg.TableConnected:
                        Handle_TableConnected(msg); 
                        break;

                    case TORRILOR.Net.PokerMsg.TableDisconnect:
                        Handle_TableDisconnect(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerLeave:
                        Handle_TablePlayerLeave(msg); 
                        break;

                    case TORRILOR.Net.PokerMsg.TableSeatReserved:
                        Handle_TableSeatReserved(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableReqSeatDenied:
                        Handle_TableReqSeatDenied(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerTurn:
                        Handle_TablePlayerTurn(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerQueryMuck:
                        Handle_TablePlayerQueryMuck(msg);
                        break;

                     case TORRILOR.Net.PokerMsg.TableHandStart:
                        Handle_TableHandStart(msg);
                        break;

                     case TORRILOR.Net.PokerMsg.TableDealCards:
                        Handle_TableDealCards(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableShowDown:
                        Handle_TableShowDown(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableDealerChat:
                        Handle_TableDealerChat(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerShowCards:
                        Handle_TablePlayerShowCards(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableHandEnd:
                        Handle_TableHandEnd(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableStartShowDown:
                        Handle_TableStartShowDown(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableError:
                        Handle_TableError(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableTournamentInfo:
                        Handle_TableTournamentInfo(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableTournamentUpdate:
                        Handle_TableTournamentUpdate(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableHello:
                        Handle_TableHello(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerRoundBye:
                        Handle_TablePlayerRoundBye(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableWaitRoundStart:
                        Handle_TableWaitRoundStart(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableWaitTournamentStart:
                        Handle_TableWaitTournamentStart(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableWaitBreakStart:
                        Handle_TableWaitBreakStart(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TableInBreak:
                        Handle_TableInBreak(msg);
                        break;

                    case TORRILOR.Net.PokerMsg.TablePlayerCPBalance:
                         Handle_TablePlayerCPBalance(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.TablePlayerRebuyStatus:
                         Handle_TablePlayerRebuyStatus(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.TableStatistics:
                         Handle_TableStatistics(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.TableHandMuckedCards:
                         Handle_TableHandMuckedCards(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.TableSwitchHost:
                         Handle_TableSwitchHost(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.TableTournamentStatistics:
                         Handle_TableTournamentStatistics(msg);
                         break;

                    case TORRILOR.Net.PokerMsg.ServerNotification:
                         Handle_ServerNotification(msg);
                         break;

                    // These messages are recognised and deliberately ignored; any other unknown ID
                    // falls through with no action as well.
                    case TORRILOR.Net.PokerMsg.TableServerMessage:
                    case TORRILOR.Net.PokerMsg.TableVoteState:
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugUtil.Assert(false, ex.ToString());
                Log.Warning(ex);
            }
        }

        protected void Handle_TableState(IMsgReadable msg)
        {
            // Nothing is parsed or stored unless someone listens to OnTableState, so
            // SessionData.TableState can go stale when there are no subscribers.
            if (Verify.IsNotNull(OnTableState) && SessionData != null)
            {
                // The board has five slots; missing cards stay as default entries.
                CardCollection board = new CardCollection(msg[0].ToString(string.Empty), 5);

                // In Telesina the first two board cards are shown as backs
                if (SessionData.GameType == PokerGameType.Telesina && msg[0].ToString(string.Empty) != string.Empty)
                {
                    // The first server card is saved before slot 0 is overwritten. It ends up in
                    // slot 2 after two card backs, and whatever was originally in slots 1 and 2 is
                    // discarded.
                    Card firstServerCard = board[0];
                    board[0] = new Card(Rank.Unknown, Suit.Unknown);
                    board[1] = new Card(Rank.Unknown, Suit.Unknown);
                    board[2] = firstServerCard;
                }

                // A new TableState replaces the old one. Listeners holding the previous instance
                // will not see later changes.
                SessionData.TableState = new TableState(
                    board,
                    msg[7].ToInt(-1), // dealer seat num (the table's dealer button)
                    PotCollection.Parse(msg[2].ToString(string.Empty)), // potwinning
                    msg[3].ToDecimal(0),    // totalpotamount
                    msg[4].ToString(string.Empty), // current handid
                    msg[5].ToString(string.Empty), // header
                    msg[6].ToInt(0),    // bugaboo cardrank
                    msg[7].ToInt(-1),   // dealer seat num
                    msg[8].ToInt(-1),   // small blind seat num
                    msg[9].ToInt(-1),   // big blind seat num
                    msg[10].ToInt(-1),   // active action seat num
                    PlayerSeatNo
                    );

                OnTableState(SessionData.TableState);
            }
        }

        /// <summary>
        /// Begin and Completed are raised even when no one handles individual seats, so views can
        /// bracket a batch update.
        /// </summary>
        protected void Handle_TableSeatState(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableSeatStateBegin))
                OnTableSeatStateBegin();

            if (Verify.IsNotNull(OnTableSeatState))
            {
                // Each parameter is one seat, encoded as '|'-separated fields. Indexes 0 to 10 are
                // read without length checks, so every record needs at least 11 fields.
                for (int i = 0; i < msg.ParamCount; ++i)
                {
                    string[] decomposedMsg = msg[i].ToString(string.Empty).Split(new char[] { '|' });
                    
                    string avatarName = string.Empty;
                    int handRank = 0;
                    DateTime lastTimeActivity = DateTime.MinValue;
                    
                    // Optional trailing fields appear at indexes 11, 12 and 13; older or shorter
                    // records fall back to the defaults above.
                    if (decomposedMsg.Length > 11)
                        avatarName = decomposedMsg[11];

                    // Ring games always use the fixed avatar name "R" and ignore any name the
                    // server sent.
                    if (Game.Header is RingGameHeader)
                        avatarName = "R";

                    if (decomposedMsg.Length > 12)
                        handRank = ConvertUtil.ToIntInvariant(decomposedMsg[12], 0);

                    // Parse last activity time, only for table players
                    if (decomposedMsg.Length > 13)
                    {
                        long minutes = 0;
                        if (long.TryParse(decomposedMsg[13], out minutes))
                        {
                            DateTime epoch = new DateTime(2014, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            lastTimeActivity = epoch.AddMinutes(minutes);
                        }
                    }

                    int avatarLevelId, avatarColorId;
                    ConvertUtil.ToAvatarId(decomposedMsg[10], out avatarLevelId, out avatarColorId);

                    string cardString = ConvertUtil.ToString(decomposedMsg[7], string.Empty);
                    CardCollection cards = new CardCollection(cardString, 5);

                    // Track down player cards for the case of unknown loser hand in holdem - replace them with "back" cards
                    if (SessionData.GameType != PokerGameType.Telesina && string.IsNullOrEmpty(cardString) == false)
                    {
                        // Only the first hole-card-count positions are touched, so invalid
                        // board-position entries stay as they are.
                        for (int j = 0; j < cards.Count && j < PokerGameRules.GetNumberOfHoleCards(SessionData.GameType); ++j)
                        {
                            if (cards[j].IsValid == false)
                                cards[j].SetValue(Rank.Unknown, Suit.Unknown);
                        }
                    }

                    // An unparsable seat number becomes -1 and is then used as an array index, so
                    // the server must always send a valid seat.
                    int seatNo = ConvertUtil.ToIntInvariant(decomposedMsg[0], -1);

                    PlayerState plState = new PlayerState(
                        seatNo,
                        ConvertUtil.ToEnum<PokerSeatState>(decomposedMsg[1], PokerSeatState.Empty),
                        ConvertUtil.ToString(decomposedMsg[2], string.Empty),
                        ConvertUtil.ToString(decomposedMsg[9], string.Empty),
                        ConvertUtil.ToDecimalInvariant(decomposedMsg[3], 0),
                        ConvertUtil.ToDecimalInvariant(decomposedMsg[4], 0),
                        cards,
                        ConvertUtil.ToIntInvariant(decomposedMsg[8], 0),
                        ConvertUtil.ToDecimalInvariant(decomposedMsg[6], 0),
                        ConvertUtil.ToEnum<PokerPlayerActions>(decomposedMsg[5], PokerPlayerActions.None),
                        avatarLevelId,
                        avatarName,
                        avatarColorId,
                        handRank,
                        PlayerSeatNo != -1 && PlayerSeatNo == seatNo,
                        lastTimeActivity
                    );

                    // The slot is replaced rather than updated, so earlier references to the old
                    // PlayerState keep their stale values.
                    SessionData.PlayerStates[seatNo] = plState;

                    if (Verify.IsNotNull(OnTableSeatState))
                        OnTableSeatState(plState);
                }
            }

            if (Verify.IsNotNull(OnTableSeatStateCompleted))
                OnTableSeatStateCompleted();
        }


        protected void Handle_TableConnected(IMsgReadable msg)
        {
            // TableConnected is the handshake completion; everything about the table is reset or
            // reloaded from it.
            DebugUtil.AssertNotNull(SessionData);

            SessionData.IsTableConnected = true;
            SessionData.ActiveBuyIn = null;
            // Any earlier seat or reservation is discarded because a fresh connection starts
            // unseated.
            SessionData.PlayerSeatNo = -1;
            SessionData.LoStake = msg[3].ToDecimal(decimal.Zero);
            SessionData.HiStake = msg[4].ToDecimal(decimal.Zero);
            // Small blind and ante exist only in messages with at least 12 parameters. Shorter
            // messages reset them to zero rather than keeping earlier values.
            if (msg.ParamCount >= 12)
            {
                SessionData.SmallBlind = msg[10].ToDecimal(decimal.Zero);
                SessionData.Ante = msg[11].ToDecimal(decimal.Zero);
            }
            else
            {
                SessionData.SmallBlind = decimal.Zero;
                SessionData.Ante = decimal.Zero;
            }

            // Auto-rebuy settings need at least 14 parameters. Unlike the blinds, they keep their
            // previous values when absent.
            if (msg.ParamCount >= 14)
            {
                SessionData.EnableAutoRebuy = msg[12].ToBool(false);
                SessionData.AutoTopupThreshold = msg[13].ToInt(100);
            }

            SessionData.TableName = msg[0].ToString(string.Empty);
            SessionData.MinBuyIn = msg[1].ToDecimal(decimal.Zero);
            SessionData.MaxBuyIn = msg[2].ToDecimal(decimal.Zero);
            SessionData.LimitType = msg[5].ToEnum<PokerLimitType>(PokerLimitType.Unknown);
            SessionData.MaxPlayers = msg[6].ToInt(0);
            SessionData.GameType = msg[7].ToEnum<PokerGameType>(PokerGameType.Unknown);
            SessionData.CurrencyCode = msg[8].ToEnum<CurrencyCode>(CurrencyCode.XXX);
            
            SessionData.CurHandID = msg[9].ToString(string.Empty);
            // For example, hand ID "123456" gives short ID "56". An ID of two characters or fewer
            // leaves the short ID unchanged.
            if (SessionData.CurHandID.Length > 2)
                SessionData.CurHandIDShort = SessionData.CurHandID.Substring(SessionData.CurHandID.Length - 2);

            // Listeners are notified before the state update is sent, so they see the fully loaded
            // session data.
            if (Verify.IsNotNull(OnTableConnected))
                OnTableConnected();

            if (SessionState.IsConnected)
                Send_PlayerUpdateState();
        }


        /// <summary>
        /// Clears the local seat and any pending buy-in before notifying, so handlers see the
        /// player as unseated.
        /// </summary>
        protected void Handle_TablePlayerLeave(IMsgReadable msg)
        {
            SessionData.PlayerSeatNo = -1;
            SessionData.ActiveBuyIn = null;

            if (Verify.IsNotNull(OnPlayerLeave))
                OnPlayerLeave();

            if (SessionState.IsConnected)
                Send_PlayerUpdateState();
        }


        /// <summary>
        /// Seat-reservation reply: stores the seat, possibly records a pending buy-in, may switch
        /// to a new table ID, and opens or reopens the table window.
        /// </summary>
        protected void Handle_TableSeatReserved(IMsgReadable msg)
        {
            var buyinInfo = new BuyinInfo();
            buyinInfo.SeatNo        = msg[0].ToInt(0);
            buyinInfo.BuyInTimeout  = msg[1].ToInt(0);
            buyinInfo.MinBuyIn      = msg[2].ToDecimal(0);
            buyinInfo.MaxBuyIn      = msg[3].ToDecimal(0);
            // The rat-hole flag defaults to false when the message is short.
            buyinInfo.RatHole       = (msg.ParamCount > 8 ? msg[8].ToInt(0) == 1 : false);

            LogChannel.Info("TableSeatReserverd arrived and seat number is:" + msg[0].ToInt(0));
            // The seat is recorded even when the reservation turns out to be invalid or belongs to
            // a tournament.
            SessionData.PlayerSeatNo = buyinInfo.SeatNo;

            // Tournaments never get a pending buy-in here, since seating there does not go through
            // the buy-in dialog.
            if (buyinInfo.IsValid && Game.Header is Headers.TournamentHeader == false)
                SessionData.ActiveBuyIn = buyinInfo;

            if (SessionState.IsConnected)
                Send_PlayerUpdateState();

            // Starts as the current zone and is replaced by FixupZone's result if the table ID
            // changes below.
            Zone fixedZone = this.Zone;

            WaitListManager wlMgr = TORRILORApplication.Current.GetService<WaitListManager>();
            // The wait-list lookup happens before FixupZone, so it uses the zone header from
            // before any table switch.
            WaitListRecord fromWaitList = wlMgr.Find(Zone.Header);

            // get the newer info (such as SB etc...)
            if (msg.ParamCount > 4)
            {
                SessionData.SmallBlind      = msg[5].ToDecimal(0);
                SessionData.LoStake         = msg[6].ToDecimal(0);
                // The high stake is always twice the low stake. For example, 5 gives a high stake
                // of 10.
                SessionData.HiStake         = msg[6].ToDecimal(0) * 2m;
                SessionData.Ante            = msg[7].ToDecimal(0);
                
                int newTableId = msg[4].ToInt(-1);
                LogChannel.Info("TableSeatReserverd arrived and new table id is:" + newTableId);
                // Zero or negative IDs, including the -1 parse default, leave the table ID and
                // zone unchanged.
                if (newTableId > 0)
                {
                    // if this a tournament, then tables can change when you move/penalty move
                    // check to see if a zone already exists and close it before we switch
                    if (Game.Header is Headers.TournamentHeader == false)
                    {
                        // A ring game should never move tables; the new ID must be either unset or
                        // the same.
                        DebugUtil.Assert(SessionData.TableID == -1 || SessionData.TableID == newTableId, "Unexpected invalid table id");
                    }
                    else
                    {
                        var newTblHeader = ((Headers.TournamentHeader)Game.Header).FindOrCreateTable(newTableId.ToString());
                        if (newTblHeader != null)
                        {
                            LogChannel.Info("PokerGameController::Handle_TableSeatReserved--> Table with new id found or created as TournamentTableHeader");
                        }
                        var existingZone = TORRILOR.Service.BaseTORRILORService<GameManager>.FromService.Find(newTblHeader);
                        if(existingZone != null)
                        {
                            LogChannel.Info("PokerGameController::Handle_TableSeatReserved--> Found an existing zone for the new table id");
                        }
                        // Another window already showing the target table is closed so FixupZone
                        // can take it over; the current zone is never closed here.
                        if (existingZone != null && existingZone.Equals(this.Zone) == false)
                        {
                            // This zone is already open, probably was opened as observer, close it and let the FixupZone
                            // open new zone with right data
                            LogChannel.Info("Zone already open as observer, close it and let FixupZone to continue");
                            existingZone.Close("Zone already open as observer, close it and let FixupZone to continue");
                        }
                    }

                    // Must be set before FixupZone, which works from the new table ID; the old ID
                    // moves to LastTableID.
                    SessionData.TableID = newTableId;
                    fixedZone = FixupZone();
                }
            }

            // Reserved from waitlist - close WL zone and re-open table
            if (Game.Header is RingGameHeader)
            {
                // close wait list and re-open table
                if (fromWaitList != null)
                {
                    // remove this waitlist record and close the waitlist zone
                    wlMgr.Remove(fromWaitList, false);
                    
                    /* Open ring game only if not included in table reservations
                       this happens when you re-enter the table from the side zone while
                       the zone is closing, the zone will be closed  */
                    if (TORRILORApplication.Current.GetService<GameManager>().FindAllViews(fixedZone).Count == 0)
                        TORRILORApplication.Current.GetService<SeatReservationManager>().AddSeatReservation(fixedZone, buyinInfo);
                }
                else
                {
                    // open table
                    EventHelper.RaiseAsync(new UIAction(()=>
                        {
                            TORRILORApplication.Current.GetService<TORRILOR.Lobby.GameLobby>().Open(fixedZone.Header);
                        }
                        ));
                }
            }

            // The reservation event fires only while the session is still connected, after all
            // state and zone changes are done.
            if (SessionState.Check(SessionStateValue.Connected))
                if (Verify.IsNotNull(OnTableSeatReserved))
                    OnTableSeatReserved(buyinInfo);
        }

        /// <summary>
        /// Hook for derived controllers to move to the zone for the current SessionData.TableID.
        /// The base version keeps the current zone.
        /// </summary>
        protected virtual Zone FixupZone()
        {
            return this.Zone;
        }


        protected void Handle_TableReqSeatDenied(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableReqSeatDenied))
            {
                // An unknown reason code is reported as SeatDenied.
                var reason = msg[0].ToEnum<TableSeatErrorCode>(TableSeatErrorCode.SeatDenied);
                OnTableReqSeatDenied(reason);
            }
        }


        protected void Handle_TablePlayerTurn(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTablePlayerTurn))
            {
                var actionInfo = new TurnState();

                // avaliable player actions
                string allowedAction = msg[1].ToString(string.Empty);
                // The server may send a comma-separated flags list with trailing commas or spaces.
                // These are trimmed so enum parsing does not fail.
                allowedAction = allowedAction.Trim(new char[] { ',', ' ' });
                actionInfo.SeatNo = msg[0].ToInt(-1);
                actionInfo.AvailableActions = ConvertUtil.ToEnum<PokerPlayerActions>(allowedAction, PokerPlayerActions.None);

                // bet & raise info
                actionInfo.PreviousBetAmount = msg[2].ToDecimal(0);
                actionInfo.CurrentBetAmount = msg[3].ToDecimal(0);
                actionInfo.RaiseBetAmount = msg[4].ToDecimal(0);
                actionInfo.PotBetAmount = msg[5].ToDecimal(0);
                actionInfo.MaxBetAmount = msg[6].ToDecimal(0);
                actionInfo.RaiseIncrement = msg[7].ToDecimal(0);
                actionInfo.RaiseCount = msg[8].ToInt(0);

                // timeout values
                actionInfo.Timeout = msg[9].ToInt(0);
                actionInfo.ExtraTimeout = msg[10].ToInt(0);
                actionInfo.HalfPotBetAmount = msg[11].ToDecimal(decimal.Zero);
                // Older messages lack the two-thirds amount. It is then derived from the pot bet
                // and rounded to cents. For example, a pot bet of 30 gives 30 × 0.666 = 19.98.
                actionInfo.TwoThirdsBetAmount = msg.ParamCount > 12 ? msg[12].ToDecimal(decimal.Zero) 
                    : Math.Round(actionInfo.PotBetAmount * 0.666m, 2);

                // The second argument tells listeners whether this turn belongs to the local
                // player.
                OnTablePlayerTurn(actionInfo.SeatNo, SessionData.PlayerSeatNo == actionInfo.SeatNo, actionInfo);
            }
            
        }

        protected void Handle_TablePlayerQueryMuck(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableQueryMuck))
            {
                int playerSeat = msg[0].ToInt(-1);
                OnTableQueryMuck(playerSeat);
            }
        }

        protected void Handle_TableHandStart(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableHandStart))
            {
                // Hand ID and short ID are updated only when someone listens to OnTableHandStart.
                SessionData.CurHandID = msg[0].ToString(string.Empty);
                DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandID);
                // Same short-ID rule as on connect: "7890" gives "90", and IDs of two characters
                // or fewer keep the old short value.
                if (SessionData.CurHandID.Length > 2)
                    SessionData.CurHandIDShort = SessionData.CurHandID.Substring(SessionData.CurHandID.Length - 2);
                
                OnTableHandStart(SessionData.CurHandID);
            }
        }

        protected void Handle_TableDealCards(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableDealCards))
                OnTableDealCards();
        }

        protected void Handle_TablePlayerChat(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTablePlayerChat) && Verify.IsNotNull(OnTablePlayerChat))
            {    
                string playerName = null;
                string chat = null;

                // Name and text stay null when absent, but the chat type at index 2 is read
                // unconditionally.
                if (msg.ParamCount > 0)
                {
                    playerName = msg[0].ToString(string.Empty);
                }

                if (msg.ParamCount > 1)
                {
                    chat = msg[1].ToString(string.Empty);
                }

                var chatType = msg[2].ToEnum<PlayerChatType>(PlayerChatType.None);

                OnTablePlayerChat(playerName, chat, chatType);
            }
        }

        protected void Handle_TableDealerChat(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableDealerChat))
            {
                DealerChatType dealerChatType = msg[0].ToEnum<DealerChatType>(DealerChatType.None);

                // A table-move notice carries the new seat at index 1 and the new table at index
                // 3.
                if (dealerChatType == DealerChatType.TablePlayerMoved)
                {
                    int newSeatNo = msg[1].ToInt(-1);
                    int newTableId = msg[3].ToInt(-1);

                    DebugUtil.Assert(newTableId != -1, "table move - invalid table id");
                    DebugUtil.Assert(newSeatNo != -1, "table move - invalid seatno");

                    // In tournaments, any window already open on the destination table is closed
                    // before switching, matching seat reservation.
                    if (Game.Header is TournamentHeader)
                    {
                        var existTable = ((TournamentHeader)Game.Header).FindOrCreateTable(newTableId.ToString());
                        var existZone = TORRILOR.Service.BaseTORRILORService<GameManager>.FromService.Find(existTable);
                        if (existZone != null)
                        {
                            existZone.Close("Zone already open as observer, close it and let FixupZone to continue");
                        }
                    }

                    // Table, seat and moved flag are all set before FixupZone so the new zone sees
                    // a consistent state.
                    SessionData.TableID = newTableId;
                    SessionData.PlayerSeatNo = newSeatNo;
                    SessionData.TableMovedFlag = true;

                    FixupZone();
                }
                else if (dealerChatType == DealerChatType.NewBlindLevel)
                {
                    SessionData.SmallBlind = msg[1].ToDecimal(0);
                    SessionData.LoStake = msg[2].ToDecimal(0);
                    // Same rule as seat reservation: high stake = low stake × 2. For example, a
                    // low stake of 50 gives 100.
                    SessionData.HiStake = msg[2].ToDecimal(0) * 2;
                    SessionData.Ante = msg[3].ToDecimal(0);
                }

                // Listeners receive every parameter after the type code as strings, in message
                // order.
                if (OnTableDealerChat != null)
                {
                    // get rest of params from index 1
                    string[] chat = ConvertUtil.ToString(msg.CopyParams(1, msg.ParamCount - 1));
                    OnTableDealerChat(dealerChatType, chat);
                }

                // The seat is cleared after listeners have run, so during the event PlayerSeatNo
                // still shows the eliminated or winning seat.
                if (dealerChatType == DealerChatType.EliminateFromTournament)
                {
                    if(msg[1].ToInt(-1) == SessionData.PlayerSeatNo)
                        SessionData.PlayerSeatNo = -1;
                }
                else if (dealerChatType == DealerChatType.WinTournament)
                {
                    if (msg[1].ToInt(-1) == SessionData.PlayerSeatNo)
                        SessionData.PlayerSeatNo = -1;
                }
            }
        }

        /// <summary>
        /// Invoked when server notify the current client a error message
        /// </summary>
        protected virtual void Handle_TableError(IMsgReadable msg)
        {
            DebugUtil.AssertNotNull(msg);
            DebugUtil.Assert(msg.ParamCount > 0, "expected msg param count > 0");

            var errCode = msg[0].ToEnum<TableErrorCode>(TableErrorCode.Unknown);
            // Only seat denial changes local state: seat, pending buy-in and any wait-list record
            // for this table are all dropped.
            if (errCode == TableErrorCode.SeatDenied)
            {
                // reset the player seat # since buyin was denied
                SessionData.PlayerSeatNo = -1;
                SessionData.ActiveBuyIn = null;
                // clear seat reservation from waitlist
                WaitListManager wlMgr = TORRILORApplication.Current.GetService<WaitListManager>();
                WaitListRecord record = wlMgr.Find(Zone.Header);
                if (record != null)
                    wlMgr.Remove(record);
            }

            if (Verify.IsNotNull(OnTableError))
            {
                // get rest of params from index 1
                string[] chat = ConvertUtil.ToString(msg.CopyParams(1, msg.ParamCount - 1));
                OnTableError(errCode, chat);
            }
        }

        /// <summary>
        /// Lets derived controllers raise a locally generated error through the same event with a
        /// single text entry.
        /// </summary>
        protected virtual void Handle_TableError(TableErrorCode code, string str)
        {
            if (Verify.IsNotNull(OnTableError))
            {
                OnTableError(code, new string[] { str });
            }
        }

        /// <summary>
        /// Handle the hand end event
        /// </summary>
        protected void Handle_TableHandEnd(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableHandEnd))
            {
                // Auto-rebuy settings are refreshed only when the message has at least three
                // parameters and OnTableHandEnd has a listener.
                if (msg.ParamCount >= 3)
                {
                    SessionData.EnableAutoRebuy = msg[1].ToBool(false);
                    SessionData.AutoTopupThreshold = msg[2].ToInt(100);
                }
                OnTableHandEnd(msg[0].ToString(string.Empty));
            }
        }

        protected void Handle_TablePlayerShowCards(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableShowCards))
            {
                OnTableShowCards(
                    msg[0].ToInt(-1),
                    new CardCollection(msg[1].ToString(string.Empty), 5),
                    msg[2].ToBool(false)
                );
            }                   
        }

        protected void Handle_TableHandMuckedCards(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableHandMuckedCards))
            {
                List<MuckInfo> muckList = new List<MuckInfo>();
                // Each '|' entry is "name cards [strength]". Empty entries, such as from a
                // trailing '|', are skipped.
                string[] allmucks = msg[0].ToString(string.Empty).Split(new char[] { '|' });
                if (allmucks != null)
                {
                    foreach (string mucked in allmucks)
                    {
                        if (!string.IsNullOrEmpty(mucked))
                        {
                            string[] decomposedMsg = mucked.Split(new char[] { ' ' });
                            DebugUtil.Assert(decomposedMsg.Length >= 2, "unexpected array length");
                            if (decomposedMsg.Length >= 2)
                            {
                                string allcards = ConvertUtil.ToString(decomposedMsg[1], string.Empty);
                                string spacedCards = string.Empty;
                                DebugUtil.Assert((allcards.Length == 0) || (allcards.Length % 2) == 0, "must be a multiple of two!");
                                // Cards arrive packed as two-character codes. They are spaced out
                                // for CardCollection, so "AsKd" becomes "As Kd ". An odd trailing
                                // character is dropped.
                                for (int j = 0; j < allcards.Length - 1; j += 2)
                                {
                                    spacedCards += allcards[j].ToString();
                                    spacedCards += allcards[j+1].ToString();
                                    spacedCards += " ";
                                }

                                MuckInfo mi = new MuckInfo();
                                mi.Name = ConvertUtil.ToString(decomposedMsg[0], string.Empty);
                                mi.Cards = new CardCollection(spacedCards, 5);

                                // Hand strength is optional and defaults to an empty string.
                                if (decomposedMsg.Length > 2)
                                {
                                    mi.HandStrength = ConvertUtil.ToString(decomposedMsg[2], string.Empty);
                                }
                                else
                                {
                                    mi.HandStrength = string.Empty;
                                }

                                muckList.Add(mi);
                            }
                        }
                    }
                }
                OnTableHandMuckedCards(muckList);
            }
        }

        protected void Handle_TableStartShowDown(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableStartShowDown))
            {
                OnTableStartShowDown(
                    msg[0].ToInt(-1),
                    msg[1].ToString(string.Empty)
                );
            }
        }

        /// <summary>
        /// Parses ';'-separated "seat,amount,cards" records for showdown winners and losers. Null
        /// or empty input yields an empty list, never null.
        /// </summary>
        List<PotWinnerInfo> ParsePotWinners(string str)
        {
            List<PotWinnerInfo> potWinnerList = new List<PotWinnerInfo>();

            if (string.IsNullOrEmpty(str))
                return potWinnerList;

            // ;seatno;amount;cards..
            string[] infoSegments = str.Split(new char[] { ';' });

            foreach (string segment in infoSegments)
            {
                if (!string.IsNullOrEmpty(segment))
                {
                    string[] decomposedMsg = segment.Split(new char[] { ',' });
                    DebugUtil.Assert(decomposedMsg.Length == 3, "unexpected array length");

                    var potWinner = new PotWinnerInfo();
                    potWinner.SeatNo = ConvertUtil.ToIntInvariant(decomposedMsg[0], -1);
                    potWinner.Amount = ConvertUtil.ToDecimalInvariant(decomposedMsg[1], 0);
                    // Up to ten cards are allowed here, unlike the five-card collections used
                    // elsewhere. Every record must have three comma fields or indexing throws.
                    potWinner.Cards = new CardCollection(decomposedMsg[2], 10);

                    potWinnerList.Add(potWinner);
                }
            }

            return potWinnerList;
        }

        protected void Handle_TableShowDown(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableShowDown))
            {
                string allWinners = msg[2].ToString(string.Empty);
                string allLosers = msg[3].ToString(string.Empty);

                OnTableShowDown(
                    msg[0].ToInt(0),    // main pot total amount
                    msg[1].ToDecimal(0),    // total pot amount
                    ParsePotWinners(allWinners),    // winner records
                    ParsePotWinners(allLosers)      // loser records                 
                );
            }
        }

        protected virtual void Handle_TableDisconnect(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableDisconnect))
            {
                OnTableDisconnect();
            }
        }

        protected void Handle_TableTournamentInfo(IMsgReadable msg)
        {
            if(Verify.IsNotNull(OnTableTournamentInfo))
            {
                OnTableTournamentInfo(msg[0].ToString());
            }
        }

        protected void Handle_TableTournamentUpdate(IMsgReadable msg)
        {
            // Not implemented yet
        }

        /// <summary>
        /// Deliberately ignores the message.
        /// </summary>
        protected void Handle_TableUpdate(IMsgReadable msg)
        {
            // Not connected with anything, and only can receive from server
            // Server generates this msg
        }


        /// <summary>
        /// Sends a command to determine which table we should connect to.
        /// </summary>
        protected void Handle_TableHello(IMsgReadable msg)
        {
            // The connect request depends on the game: a wait-list zone joins through the wait
            // list, another ring game zone connects by table ID, and tournaments connect by
            // tournament ID. Every branch needs a connected session.
            if (this.Game.Header is RingGameHeader)
            {
                RingGameHeader rgh = this.Game.Header as RingGameHeader;
                if (this.Zone.Header is TORRILOR.Model.WaitListZoneHeader)
                {
                    var wlzh = this.Zone.Header as TORRILOR.Model.WaitListZoneHeader;
                    DebugUtil.AssertNotNull(wlzh);
                    DebugUtil.AssertNotNull(wlzh.WaitListRecord);
                    
                    var wlRingGameParams = wlzh.WaitListRecord.Params as RingGameWaitListParams;
                    
                    DebugUtil.AssertNotNull(wlRingGameParams);
                    
                    if (SessionState.IsConnected)
                        Send_WaitListPlayerConnect(rgh.TableID, wlRingGameParams.MinSeatedPlayers, true, wlRingGameParams.WillStartNewTable);
                }
                else
                {
                    if (SessionState.IsConnected)
                        Send_RinggamePlayerConnect(rgh.TableID);
                }
            }
            else if (this.Game.Header is TournamentHeader)
            {
                TournamentHeader th = this.Game.Header as TournamentHeader;
                if (SessionState.IsConnected)
                    Send_TournamentPlayerConnect(th.TournamentID);
            }
        }


        protected void Handle_TablePlayerRoundBye(IMsgReadable msg)
        {
            // Set when the player has been dealt out of the round, and cleared again when waiting
            // for the next round or a tournament start.
            SessionData.RoundByeFlag = true;

            if (Verify.IsNotNull(OnTablePlayerRoundBye))
                OnTablePlayerRoundBye();
        }

        protected void Handle_TableWaitRoundStart(IMsgReadable msg)
        {
            SessionData.RoundByeFlag = false;

            if (Verify.IsNotNull(OnTableWaitRoundStart))
                OnTableWaitRoundStart();
        }


        protected void Handle_TableWaitTournamentStart(IMsgReadable msg)
        {
            SessionData.RoundByeFlag = false;
            if (Verify.IsNotNull(OnTableWaitTournamentStart))
                OnTableWaitTournamentStart();
        }

        protected void Handle_TableWaitBreakStart(IMsgReadable msg)
        {
            if(Verify.IsNotNull(OnTableWaitBreakStart))
            {
                // Every field is optional: minutes default to 0, the break type to Regular, and
                // scroll-to-final-table to false.
                int minutes = msg.ParamCount > 0 ? msg[0].ToInt(0) : 0;
                BreakType breakType = msg.ParamCount > 1 ? msg[1].ToEnum<BreakType>(BreakType.Regular) : BreakType.Regular;
                bool enableScrollToFinalTable = (msg.ParamCount > 2 ? msg[2].ToBool(false) : false);
                OnTableWaitBreakStart(minutes, breakType, enableScrollToFinalTable);
            }
        }

        protected void Handle_TableInBreak(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableInBreak))
            {
                int minutes = msg.ParamCount > 0 ? msg[0].ToInt(0) : 0;
                BreakType breakType = msg.ParamCount > 1 ? msg[1].ToEnum<BreakType>(BreakType.Regular) : BreakType.Regular;
                bool enableScrollToFinalTable = (msg.ParamCount > 2 ? msg[2].ToBool(false) : false);
                OnTableInBreak(minutes, breakType, enableScrollToFinalTable);
            }
        }

        protected void Handle_TablePlayerCPBalance(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTablePlayerCPBalance))
                OnTablePlayerCPBalance(msg[0].ToInt(0), msg[1].ToInt(0));
        }

        protected void Handle_TablePlayerRebuyStatus(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTablePlayerRebuyStatus))
                OnTablePlayerRebuyStatus(msg[0].ToString(string.Empty));
        }

        protected void Handle_TableStatistics(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableStatistics))
                OnTableStatistics(msg[0].ToDecimal(0), msg[1].ToDecimal(0), msg[2].ToInt(0), msg[3].ToInt(0));
        }

        /// <summary>
        /// Re-raises OnTableState with the stored state without parsing any message.
        /// </summary>
        protected void SendTableState()
        {
            if(OnTableState != null)
            {
                OnTableState(SessionData.TableState);
            }
        }

        protected void Handle_TableTournamentStatistics(IMsgReadable msg)
        {
            if (Verify.IsNotNull(OnTableTournamentStatistics))
                OnTableTournamentStatistics(msg[0].ToInt(0), msg[1].ToInt(0), ParseTournamentPlayerInfo(msg[2].ToString(string.Empty)));
        }

        /// <summary>
        /// Parses ';'-separated players whose fields are separated by '|', even though the comment
        /// below lists them with commas. Each record must have three fields. Empty input yields an
        /// empty list.
        /// </summary>
        List<TournamentPlayerInfo> ParseTournamentPlayerInfo(string str)
        {
            List<TournamentPlayerInfo> players = new List<TournamentPlayerInfo>();

            if (string.IsNullOrEmpty(str))
                return players;

            string[] playersSegments = str.Split(new char[] { ';' });

            foreach (string segment in playersSegments)
            {
                if (!string.IsNullOrEmpty(segment))
                {
                    // name,chips,rank
                    string[] decomposedMsg = segment.Split(new char[] { '|' });
                    DebugUtil.Assert(decomposedMsg.Length == 3, "unexpected array length");

                    TournamentPlayerInfo player = new TournamentPlayerInfo();

                    player.Name = ConvertUtil.ToString(decomposedMsg[0],string.Empty); // player name
                    player.Chips = ConvertUtil.ToDecimalInvariant(decomposedMsg[1],0);  // player chips
                    player.Rank = ConvertUtil.ToIntInvariant(decomposedMsg[2],-1); // player rank

                    players.Add(player);
                }
            }

            return players;
        }

        protected void Handle_TableSwitchHost(IMsgReadable msg)
        {
            // The host switch is handled only when there are exactly three parameters (host, port,
            // delay) and a listener exists. Otherwise ManageSwitchHost is not called either.
            if (Verify.IsNotNull(OnSwitchHost) && msg.ParamCount.Equals(3))
            {
                OnSwitchHost(msg[0].ToString(string.Empty), msg[1].ToInt(0), msg[2].ToInt(0));
                // Listeners are told first, then the derived controller carries out the switch.
                ManageSwitchHost(msg[0].ToString(string.Empty), msg[1].ToInt(0), msg[2].ToInt(0));
            }
        }

        protected virtual void ManageSwitchHost(string host, int port, int delay)
        {

        }

        protected void Handle_ServerNotification(IMsgReadable msg)
        {
        }
        #endregion

        #region Send Events
       
        /// <summary>
        /// Invoked when the current client wants to join a tournament table
        /// </summary>
        protected virtual void Send_TournamentPlayerConnect(int tournamentID)
        {
           
        }

        /// <summary>
        /// Invoked when the current client want to play ringgame
        /// </summary>
        protected virtual void Send_RinggamePlayerConnect(int tableID)
        {

        }

        /// <summary>
        /// Send out a connection to the server that this client use the WaitListManager to syn the seat reservation
        /// </summary>
        protected virtual void Send_WaitListPlayerConnect(int tableID, int minPlayers, bool bWillJoinAny, bool bWillStartNew)
        {
        }

        /// <summary>
        /// Invoked when the current client want to update self's other state 
        /// </summary>
        protected virtual void Send_PlayerUpdateState()
        {

        }

        /// <summary>
        /// Invoked when the current client want to take a seat
        /// </summary>
        protected virtual void Send_RequestSeat(int seatNo)
        {

        }

        /// <summary>
        /// Invoked when current client chat
        /// </summary>
        protected virtual void Send_PlayerChat(string chatMessage)
        {

        }

        /// <summary>
        /// Invoked when current client take buyin
        /// </summary>
        protected virtual void Send_BuyIn(decimal amount, BuyInType flag)
        {

        }

        /// <summary>
        /// Invoked when current client request a buyout - cancel buyin
        /// </summary>
        protected virtual void Send_CancelBuyIn()
        {

        }

        /// <summary>
        /// Invoked when current client request a seatout - cancel reservations
        /// </summary>
        protected virtual void Send_CancelRequestSeat()
        {

        }

        /// <summary>
        /// Invoked when current client want a call action
        /// </summary>
        protected virtual void Send_Call(MousePosition mousePosition)
        {
        }

        /// <summary>
        /// Invoked when current client want a check action
        /// </summary>
        protected virtual void Send_Check(MousePosition mousePosition)
        {

        }

        /// <summary>
        /// Invoked when current client want a bet action
        /// </summary>
        protected virtual void Send_Bet(decimal amount, MousePosition mousePosition)
        {
        }

        /// <summary>
        /// Invoked when current client want a raise action
        /// </summary>
        protected virtual void Send_Raise(decimal amount, MousePosition mousePosition)
        {

        }

        /// <summary>
        /// Invoked when current client want a allin action
        /// </summary>
        protected virtual void Send_AllIn(MousePosition mousePosition)
        {

        }

        /// <summary>
        /// Invoked when current client want a fold action
        /// </summary>
        protected virtual void Send_Fold(MousePosition mousePosition)
        {

        }

        /// <summary>
        /// Invoked when current client post a ante
        /// </summary>
        protected virtual void Send_PostAnte()
        {
        }

        /// <summary>
        /// Invoked when current client want to sit out
        /// </summary>
        protected virtual void Send_SitOut()
        {

        }

        /// <summary>
        /// Invoked when current client want to sit out before next hand
        /// </summary>
        protected virtual void Send_SitOutNextHand(bool sitout)
        {

        }

        /// <summary>
        /// Invoked when current client wnat to sit in
        /// </summary>
        protected virtual void Send_SitIn()
        {

        }
        /// <summary>
        /// Invoked when current client wants to leave the table
        /// </summary>
        protected virtual void Send_PlayerLeaveTable()
        {

        }

        /// <summary>
        /// Invoked when current client is going to rebuy/addon
        /// </summary>
        protected virtual void Send_PlayerRebuyAddon(bool isAddon, int multiple, string goldCards)
        {

        }

        /// <summary>
        /// Invoked when current client is going to cancel rebuy
        /// </summary>
        protected virtual void Send_PlayerCancelRebuy()
        {

        }

        /// <summary>
        /// Invoked when current client want to muck winng cards
        /// </summary>
        protected virtual void Send_MuckCards()
        {
        }

        /// <summary>
        /// Invoked when current client want to show cards
        /// </summary>
        protected virtual void Send_ShowCards()
        {
        }

        /// <summary>
        /// Invoked when current client want's to be dealt out until the BB.
        /// </summary>
        protected virtual void Send_PlayerWaitBB()
        {
        }

        protected virtual void Send_Disconnect()
        {
        }

        protected virtual void Send_OriginIP()
        {
        }

        #endregion
    }

}
