/*
 * Runs the client side of one poker table. It turns callbacks from a PokerGameController into seat
 * and table state, on-screen game messages, hand-history lines and the zone's own events, and it
 * turns user clicks and automatic choices into game commands. Initialize builds the PokerTable
 * actor, ten PokerPlayer seat actors and the GameMessageManager, subscribes to the controller's
 * events and queues a state request; OnDisposeGameController removes the same handlers. On each
 * turn update, OnTablePlayerTurn refreshes the allowed pre-actions. On the local player's turn it
 * posts blinds automatically or runs an armed pre-action before starting the action timer.
 * DetermineActionStates and DeterminePreActionStates then rebuild the button slots. Most handlers
 * call CheckIsInitialized, so Initialize must run before controller events are delivered or
 * actions are taken.
 */
namespace TORRILOR.Game.Poker.Zones
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using TORRILOR;
    using TORRILOR.Game;
    using TORRILOR.Game.Audio;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Game.Poker.Actors;
    using TORRILOR.Game.Poker.Controllers;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Localization;
    using TORRILOR.Metrics;
    using TORRILOR.Model;
    using TORRILOR.Net;
    using TORRILOR.Service;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;
    using TORRILOR.Lobby;

    /// <summary>
    /// Holds the client state of one table. m_Players is filled in seat order by Initialize, so
    /// list index i is seat i for all ten seats, and GetPlayerAtSeat, ResetStateForNextHand and the
    /// dealer-chat handlers index it directly on that basis.
    /// </summary>
    public class PokerTableZone : Zone
    {
        #region Constants

        /// <summary>Invalid seat number (-1)</summary>
        public const int INVALID_SEATNO = -1;
        /// <summary>Max number of seats (10)</summary>
        public const int MAX_SEATS = 10;
        /// <summary>Seat 0</summary>
        public const int SEAT0 = 0;
        /// <summary>Seat 1</summary>
        public const int SEAT1 = 1;
        /// <summary>Seat 2</summary>
        public const int SEAT2 = 2;
        /// <summary>Seat 3</summary>
        public const int SEAT3 = 3;
        /// <summary>Seat 4</summary>
        public const int SEAT4 = 4;
        /// <summary>Seat 5</summary>
        public const int SEAT5 = 5;
        /// <summary>Seat 6</summary>
        public const int SEAT6 = 6;
        /// <summary>Seat 7</summary>
        public const int SEAT7 = 7;
        /// <summary>Seat 8</summary>
        public const int SEAT8 = 8;
        /// <summary>Seat 9</summary>
        public const int SEAT9 = 9;

        /// <summary>Size of Last HandHistory</summary>
        public const int MAX_LAST_HAND_HISTORY = 25;

        /// <summary>Rebuy msg id</summary>
        public const string REBUYMSG_ID = "RebuyStatus";
        /// <summary>Game msg id</summary>
        public const string GAMEMSG_ID_STATUS = "GameStatus";
        /// <summary>Move table msg id</summary>
        public const string MOVETABLEMSG_ID = "MoveTableStatus";
        /// <summary>Eliminated msg id</summary>
        public const string GAMEMSG_ID_TOURNY_ELIMINATED = "TournyElim";

        #endregion
    
        #region Private Fields

        /// <summary>
        /// Separator for the showdown seat list. With RemoveEmptyEntries, a value such as "2,5,"
        /// splits into ["2","5"] and yields a count of 2.
        /// </summary>
        private readonly string[] PLAYERINFO_SEPARATOR = new string[] {","};
        /// <summary>
        /// Storage for the public events below. Each add/remove accessor forwards to one of these
        /// WeakEvent fields instead of a delegate field, and the controller handlers raise them.
        /// Dispose clears the chat, seat, error, hand, showdown, seat-state and wait-list lists
        /// before base disposal.
        /// </summary>
        private readonly WeakEvent<PokerPlayerChatArgs> m_ReceivedPlayerChat = new WeakEvent<PokerPlayerChatArgs>();
        private readonly WeakEvent<PokerDealerChatArgs> m_ReceivedDealerChat = new WeakEvent<PokerDealerChatArgs>();
        private readonly WeakEvent<PokerTableSeatReservedArgs> m_ReceivedSeatReserved = new WeakEvent<PokerTableSeatReservedArgs>();
        private readonly WeakEvent<PokerTableErrorArgs> m_ReceivedTableError = new WeakEvent<PokerTableErrorArgs>();
        private readonly WeakEvent<PokerTableHandArgs> m_ReceivedTableHandStart = new WeakEvent<PokerTableHandArgs>();
        private readonly WeakEvent<PokerTableHandArgs> m_ReceivedTableHandEnd = new WeakEvent<PokerTableHandArgs>();
        private readonly WeakEvent<PokerTableShowdownArgs> m_ReceivedTableShowdown = new WeakEvent<PokerTableShowdownArgs>();
        /// <summary>
        /// Non-generic events raised with EventArgs.Empty. The seat-state event fires after a batch
        /// of seat updates ends. The wait-list event is raised with RaiseAsync when the
        /// join-wait-list action runs.
        /// </summary>
        private readonly WeakEvent m_ReceivedTableSeatState = new WeakEvent();
        private readonly WeakEvent m_ShowWaitList = new WeakEvent();
        /// <summary>
        /// Raised from the elimination branch of the dealer-chat handler when the server reports
        /// that re-entry is allowed, carrying the tournament id and the new table id.
        /// </summary>
        private readonly WeakEvent<PokerTableTournamentReEnterArgs> m_ReceivedTableTournamentReEnter = new WeakEvent<PokerTableTournamentReEnterArgs>();

        /// <summary>
        /// Table actor created in the constructor and exposed as TableState. It carries the current
        /// turn, pots, stakes, pre-action choice and per-hand flags that the handlers read and
        /// reset.
        /// </summary>
        private PokerTable m_Table;
        /// <summary>
        /// Filled from tournament statistics and tournament info XML; rank, blind levels and break
        /// timers are kept as display strings.
        /// </summary>
        private TournamentStatisics m_TournamentStatisics;
        /// <summary>
        /// Script of the last completed hand. It is returned by CurrentReplay when recording or
        /// when no replay controller is present.
        /// </summary>
        private ReplayScript m_LastHandScript;
        /// <summary>
        /// Script collecting the messages of the hand in progress. At the next TableHandStart it
        /// moves to m_LastHandScript and a new script is started.
        /// </summary>
        private ReplayScript m_CurHandScript;
        /// <summary>
        /// Time the current hand script started. Each recorded message stores its elapsed
        /// milliseconds from this moment.
        /// </summary>
        private DateTime m_HandClock;
        /// <summary>
        /// Ten seat actors indexed by seat number; empty seats are included, so the count is the
        /// number of seats, not of seated players.
        /// </summary>
        private BindableList<PokerPlayer> m_Players;
        /// <summary>
        /// Seats whose IsOpponent is true. The seat-state handler adds or removes a seat after
        /// applying its new state, and a seat is added only once.
        /// </summary>
        private BindableList<PokerPlayer> m_OpponentPlayersList;
        /// <summary>
        /// Created in Initialize; until then GameMessages returns null, and handlers that add
        /// messages rely on initialization having happened.
        /// </summary>
        private GameMessageManager m_GameMessageManager;
        /// <summary>
        /// Gates hand recording in OnRecIMsg and chooses between the replay controller's script and
        /// m_LastHandScript in CurrentReplay.
        /// </summary>
        private bool m_bRecord;
        /// <summary>
        /// Set by LeaveTable or by OnClosing so that closing sends a leave command only when one
        /// has not been sent already.
        /// </summary>
        private bool m_bLeaveTableCommandSent;
        /// <summary>
        /// Number of seats listed in the last showdown with more than one seat. It is reset to 0 at
        /// hand start, and mucked cards are logged only when it is 2 or more.
        /// </summary>
        private int m_HowManyPlayersInShowDown;
        private string[] m_ShowDownSeats;
        /// <summary>
        /// True after hand end has sent an automatic rebuy. The BuyIn dealer chat reads it to sit
        /// the player back in, and DetermineActionStates hides SitIn while it is set unless the
        /// user clicked sit out.
        /// </summary>
        private bool m_AttemptingAutoRebuy;
        /// <summary>
        /// Last value of a sit-out-next-hand command. It blocks the automatic sit-in after an auto
        /// rebuy and is cleared by a manual SitIn when no auto rebuy is pending.
        /// </summary>
        private bool m_UserClickedSitOut;
        /// <summary>
        /// Exposed through IsChatDisabled; nothing in this class reads it.
        /// </summary>
        private bool m_bIsChatDisabled;
        /// <summary>
        /// Set when a seat request is sent for a seat whose name matches the last used nickname. It
        /// stops later seat-state updates from repeating the request and is cleared on table
        /// connect and on seat reserved.
        /// </summary>
        private bool reconnectReqSeatPending;
        /// <summary>
        /// Period for sampling connection quality. Update advances it by TimeDelta, copies the
        /// session quality to the local seat when it expires, and then resets it.
        /// </summary>
        private TimeOut m_ConnectionQualityTimeOut;
        /// <summary>
        /// Marks that the table-wide rebuy countdown message is showing. It is cleared when a rebuy
        /// status of complete or refunded arrives.
        /// </summary>
        private bool m_Rebuying;
        /// <summary>
        /// Window for the table-wide rebuy countdown, set to the announced seconds plus 3; for
        /// example, a 15-second rebuy gives an 18-second TimeOut.
        /// </summary>
        private TimeOut m_RebuyingTimeOut;
        
        #endregion

        #region Events

        /// <summary>
        /// Subscribers are stored in m_ReceivedPlayerChat and raised after a player chat line is
        /// written to the hand log (the log line is written only when seated).
        /// </summary>
        public event EventHandler<PokerPlayerChatArgs> ReceivedPlayerChat
        {
            add { m_ReceivedPlayerChat.Add(value); }
            remove { m_ReceivedPlayerChat.Remove(value); }
        }
        /// <summary>
        /// Raised at the end of each dealer-chat handling, after the branch for that chat type,
        /// including the ClientGenerated countdown lines from DisplayTimeToAct and the rebuy status
        /// lines.
        /// </summary>
        public event EventHandler<PokerDealerChatArgs> ReceivedDealerChat
        {
            add { m_ReceivedDealerChat.Add(value); }
            remove { m_ReceivedDealerChat.Remove(value); }
        }
        /// <summary>
        /// Raised after a seat reservation, once stakes are refreshed and a state update command
        /// has run, with the controller's buy-in info.
        /// </summary>
        public event EventHandler<PokerTableSeatReservedArgs> ReceivedSeatReserved
        {
            add { m_ReceivedSeatReserved.Add(value); }
            remove { m_ReceivedSeatReserved.Remove(value); }
        }
        /// <summary>
        /// Raised for server table errors with their parameters, and for seat denials as
        /// TableErrorCode.SeatDenied.
        /// </summary>
        public event EventHandler<PokerTableErrorArgs> ReceivedTableError
        {
            add { m_ReceivedTableError.Add(value); }
            remove { m_ReceivedTableError.Remove(value); }
        }
        /// <summary>
        /// Raised after per-hand state is reset, the hand id is recorded and the action buttons are
        /// rebuilt for the new hand.
        /// </summary>
        public event EventHandler<PokerTableHandArgs> ReceivedTableHandStart
        {
            add { m_ReceivedTableHandStart.Add(value); }
            remove { m_ReceivedTableHandStart.Remove(value); }
        }
        /// <summary>
        /// Raised last in hand-end handling, after the hand id history, stats and hand log are
        /// updated.
        /// </summary>
        public event EventHandler<PokerTableHandArgs> ReceivedTableHandEnd
        {
            add { m_ReceivedTableHandEnd.Add(value); }
            remove { m_ReceivedTableHandEnd.Remove(value); }
        }
        /// <summary>
        /// Raised once for each showdown callback, carrying the pot number, amount and high/low
        /// winner lists.
        /// </summary>
        public event EventHandler<PokerTableShowdownArgs> ReceivedTableShowdown
        {
            add { m_ReceivedTableShowdown.Add(value); }
            remove { m_ReceivedTableShowdown.Remove(value); }
        }
        /// <summary>
        /// Raised when a batch of seat updates ends, after the property-change cache has been
        /// flushed.
        /// </summary>
        public event EventHandler ReceivedTableSeatState
        {
            add { m_ReceivedTableSeatState.Add(value); }
            remove { m_ReceivedTableSeatState.Remove(value); }
        }
        /// <summary>
        /// Raised asynchronously when the join-wait-list action runs; the listener presents the
        /// wait-list UI.
        /// </summary>
        public event EventHandler ShowWaitList
        {
            add { m_ShowWaitList.Add(value); }
            remove { m_ShowWaitList.Remove(value); }
        }
        /// <summary>
        /// Raised when an eliminated tournament player is allowed to re-enter, with the tournament
        /// id from the header and the new table id from the server.
        /// </summary>
        public event EventHandler<PokerTableTournamentReEnterArgs> ReceivedTableTournamentReEnter
        {
            add { m_ReceivedTableTournamentReEnter.Add(value); }
            remove { m_ReceivedTableTournamentReEnter.Remove(value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the table actor and empty player lists; seat actors are added only in
        /// Initialize, so PlayersList is empty until then.
        /// </summary>
        public PokerTableZone()
            : base(true, false, true)
        {
            m_Table = new PokerTable(this);
            // Routes validation inside the table's action state collection through
            // ValidatePlayerAction, the same check DoAction uses.
            m_Table.ActionStates.ValidateProc = ValidatePlayerAction;
            m_bRecord = false;
            m_HandClock = DateTime.Now;
            // Connection quality is sampled every 45 seconds from Update.
            m_ConnectionQualityTimeOut = new TimeOut(TimeSpan.FromSeconds(45));
            m_ConnectionQualityTimeOut.Remaining = TimeSpan.Zero;
            m_bIsChatDisabled = false;
            m_TournamentStatisics = new TournamentStatisics();
            m_Players = new BindableList<PokerPlayer>(true);
            m_OpponentPlayersList = new BindableList<PokerPlayer>(true);
        }

        #endregion

        #region Public Properties

        /// <summary>Gets the list of all players at poker table.</summary>
        /// <value>The players.</value>
        /// <remarks>
        /// <para>NOTE: Generally, you should avoid iterating over collection since you can miss or try to process players that have
        /// left the table or sat out the game, etc. Instead consider using one of the many convenience properties provided by this class
        /// or the <see cref="PokerTable"/> object.</para>
        /// <para>If the game has not initialized yet, this will always return an empty list</para>
        /// </remarks>
        public BindableList<PokerPlayer> PlayersList
        {
            get { return m_Players; }
        }

        /// <summary>
        /// Filled by the seat-state handler in the order opponents first appear; a seat leaves the
        /// list when its state stops marking it as an opponent.
        /// </summary>
        public BindableList<PokerPlayer> OpponentPlayersList
        {
            get { return m_OpponentPlayersList; }
        }

        public ReadOnlyBindableList<GameMessage> GameMessages
        {
            // Null before Initialize creates the message manager.
            get { return m_GameMessageManager == null ? null : m_GameMessageManager.Messages.ReadOnly; }
        }

        public int PlayerCount
        {
            // Counts seat slots, which is MAX_SEATS after Initialize, not the number of seated
            // players.
            get { return m_Players.Count; }
        }

        /// <summary>
        /// Linear scan in seat order that returns the first slot whose name matches with
        /// MatchTextAndCase, or null; empty seats are scanned too.
        /// </summary>
        public PokerPlayer FindPlayer(string nickName)
        {   
            foreach (PokerPlayer player in m_Players)
            {
                if (player.PlayerName.MatchTextAndCase(nickName))
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first slot whose PlayerID equals the argument, or null when none does.
        /// </summary>
        public PokerPlayer FindPlayer(int playerID)
        {   
            foreach (PokerPlayer player in m_Players)
            {
                if (player.PlayerID == playerID)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on each slot's SeatNo value, unlike GetPlayerAtSeat, which indexes m_Players
        /// directly by position.
        /// </summary>
        public PokerPlayer FindPlayerAtSeat(int seatNo)
        {
            foreach (PokerPlayer player in m_Players)
            {
                if (player.SeatNo == seatNo)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>Gets the limit of game object.</summary>
        /// <value>The limit of game object</value>
        public PokerLimitType Limit
        {
            // Requires Game.Header to be a PokerGameHeader; with another header type the as-cast
            // yields null and the member access throws.
            get { return (Game.Header as PokerGameHeader).Limit; }
        }

        /// <summary>Gets the currency code of the game object.</summary>
        /// <value>The currency code.</value>
        public CurrencyCode Currency
        {
            get { return (Game.Header as PokerGameHeader).Currency; }
        }

        /// <summary>Gets the currency code to use for display.</summary>
        /// <remarks>Returns <see cref="P:TORRILOR.Game.Common.CurrencyCode.XXX">CurrencyCode.XXX</see> for tournaments.</remarks>
        public CurrencyCode DisplayCurrency
        {
            // Tournaments get CurrencyCode.XXX while ring games use the header currency. This
            // value is the currency of the Money objects built here for stakes, the total pot and
            // button amounts.
            get { return IsTournament ? CurrencyCode.XXX : Currency; }
        }

        /// <summary>Gets a value indicating whether this instance is a tournament.</summary>
        /// <value>
        ///   <c>true</c> if this instance is a tournament; otherwise, <c>false</c>.
        /// </value>
        public bool IsTournament
        {
            // Tournament-ness is decided only by the header's runtime type.
            get { return Game.Header is TournamentHeader; }
        }

        /// <summary>Gets a value indicating whether this instance is sitting out next big blind visible.</summary>
        /// <value>
        ///   <c>true</c> if this instance is sitting out next big blind visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsSittingOutNextBBVisible
        {
            // Hidden for Telesina games and for tournaments; visible for other ring games.
            get { return !(PokerController.CurrentPokerGameType == PokerGameType.Telesina || Game.Header is TournamentHeader); }
        }
        /// <summary>Gets the max of the seats table supports.</summary>
        /// <value>The max seat.</value>
        /// <remarks>For Heads-up games it return 2; Tournaments will also return 2 for heads-up tables even though more are allocated to register.</remarks>
        public int MaxSeats
        {
            get { return (Game.Header as PokerGameHeader).MaxSeats; }
        }

        public bool IsFractionalBetAllowed
        {
            // Fractional amounts are allowed only outside tournaments. FormatCurrency,
            // FixupForPlayMoney and ValidatePlayerBet all branch on this.
            get { return !IsTournament; }
        }

        /// <summary>
        /// Ring games format through the table currency. Tournaments print a whole number with the
        /// "0" format, so 1250.6 becomes "1251".
        /// </summary>
        public string FormatCurrency(decimal amount)
        {
            if (IsFractionalBetAllowed)
            {
                return FormatUtil.FormatCurrency(Currency, amount);
            }
            else
            {
                return amount.ToString("0");
            }
        }

        /// <summary>Gets the current replay.</summary>
        /// <value>The current replay.</value>
        public override ReplayScript CurrentReplay
        {
            // When not recording and the controller is a ReplayController, the script being played
            // back is returned. Otherwise the last completed hand script is returned, which may be
            // null.
            get 
            {
                if (!m_bRecord)
                {
                    if (GameController is ReplayController)
                    {
                        return (GameController as ReplayController).Player.Script;
                    }
                }
                return m_LastHandScript; 
            }
        }

        /// <summary>Gets the hand history object.</summary>
        /// <value>The hand history.</value>
        private HandHistoryLog HandLog
        {
            // Hand history of the PokerGame; requires Game to be a PokerGame.
            get { return (Game as PokerGame).HandHistory; }
        }

        /// <summary>Gets the cash game stats object</summary>
        public PokerGameStats GameStats
        {
            get { return (Game as PokerGame).GameStats; }
        }

        public TournamentStatisics TournamentStatisics
        {
            get { return m_TournamentStatisics; }
        }

        public PokerGame PokerGame
        {
            get { return (PokerGame)Game; }
        }

        /// <summary>Is it my turn to act.</summary>
        public bool IsMyTurn
        {
            // False before initialization or while the controller is not running. Otherwise the
            // local seat is compared with the seat whose turn it is.
            get
            {
                if (!IsInitialized)
                {
                    return false;
                }

                //Added this check since players money was not updated on Short Resume - need it here since we will not be in table controller playing states
                if (GameController.ControllerState == GameControllerState.Running)
                {
                    PokerPlayer player = GetMe();
                    return player != null ? player.SeatNo == CurrentTurn.SeatNo : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>Is the player observing.</summary>
        public bool IsObserving
        {
            // Plain negation of IsSeatAssigned, so it is also true before initialization or while
            // the controller is not running.
            get { return !IsSeatAssigned; }
        }

        /// <summary>Does the player occupy a seat.</summary>
        public bool IsSeatAssigned
        {
            // Logs the reason when the answer is false because of initialization or controller
            // state. A seat counts as assigned when GetMe finds a slot whose SeatNo is not
            // INVALID_SEATNO; an out-of-range PlayerSeatNo makes GetMe return null and gives
            // false.
            get
            {
                if (!IsInitialized)
                {
                    LogChannel.Info("Seat is not assigned cause the zone has not been initialized!!!!!!", null);
                    return false;
                }


                //Added this check since players money was not updated on Short Resume - need it here since we will not be in table controller playing states
                if (GameController.ControllerState == GameControllerState.Running)
                {
                    PokerPlayer player = GetMe();
                    return player != null ? player.SeatNo != INVALID_SEATNO : false;
                }
                else
                {
                    LogChannel.Info("Seat is not assigned cause the game controller says it is not running!!!!!!", null);
                    return false;
                }
            }
        }

        /// <summary>Does the player occupies a seat, but sitting out.</summary>
        public bool IsSittingOut
        {
            // Unlike the neighbouring properties, this defaults to true when uninitialized or not
            // running. Callers therefore pair it with IsSeatAssigned, as in the BuyIn and SitIn
            // checks.
            get
            {
                if (!IsInitialized)
                {
                    return true;
                }

                //Added this check since players money was not updated on Short Resume - need it here since we will not be in table controller playing states
                if (GameController.ControllerState == GameControllerState.Running)
                {
                    PokerPlayer player = GetMe();
                    return player != null ? (player.SeatNo != INVALID_SEATNO) && (player.State == PokerSeatState.SitOut) : false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>Is the player active in the hand.</summary>
        public bool IsInHand
        {
            // Only Playing and Sat count as in the hand; WaitBB, SitOut and other states do not.
            get
            {
                if (!IsInitialized)
                {
                    return false;
                }

                //Added this check since players money was not updated on Short Resume - need it here since we will not be in table controller playing states
                if (GameController.ControllerState == GameControllerState.Running)
                {
                    PokerPlayer player = GetMe();
                    if (player != null && player.SeatNo != INVALID_SEATNO)
                    {
                        return player.State == PokerSeatState.Playing
                            || player.State == PokerSeatState.Sat;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>>Is player in the middle of a hand or will he be dealt the next hand.</summary>
        public bool IsInOrReadyForNextHand
        {
            // Relies on PokerSeatState ordering: any state at or after WaitBB counts as ready for
            // the next hand.
            get
            {
                if (!IsInitialized)
                {
                    return false;
                }

                //Added this check since players money was not updated on Short Resume - need it here since we will not be in table controller playing states
                if (GameController.ControllerState == GameControllerState.Running)
                {
                    PokerPlayer player = GetMe();
                    return player != null && player.SeatNo != INVALID_SEATNO ?  player.State >= PokerSeatState.WaitBB  : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>Gets the data source to use to show state of the table.</summary>
        /// <value>The object used to displaying the state of the table.</value>
        public PokerTable TableState
        {
            get { return m_Table; }
        }

        /// <summary>Gets the big blind amount.</summary>
        public decimal BigBlind
        {
            // The amounts in this group return 0 when the controller is not a PokerGameController.
            get { return (PokerController == null) ? 0 : PokerController.BigBlind; }
        }

        /// <summary>Gets the minimum amount used for buy-ins.</summary>
        public decimal MinBuyIn
        {
            get { return (PokerController == null) ? 0 : PokerController.MinBuyIn; }
        }

        /// <summary>Gets the maximum amount used for buy-ins.</summary>
        public decimal MaxBuyIn
        {
            get { return (PokerController == null) ? 0 : PokerController.MaxBuyIn; }
        }

        public int AutoTopupThreshold
        {
            get { return (PokerController == null) ? 0 : PokerController.AutoTopupThreshold; }
        }

        /// <summary>Gets information about the current player's turn.</summary>
        public PlayerTurn CurrentTurn
        {
            get { return m_Table.CurrentTurn; }
        }

        /// <summary>Gets the amount it takes to match or be ahead of the outstanding bet.</summary>
        /// <value>The amount it takes to of the outstanding bet.</value>
        /// <remarks>Any bet amount higher than this or more will be treated as if at least the CurrentBet amount was chosen.</remarks>
        public Decimal CurrentBet
        {
            // Total bet level that must be matched this round, not the amount still owed;
            // CallAmount subtracts what was already put in.
            get { return CurrentTurn != null ? CurrentTurn.CurrentBetAmount : 0; }
        }

        /// <summary>Gets the amount it takes to call the outstanding bet - it is the amount required to be spent by a player to stay in the action.</summary>
        /// <value>The amount it takes to call the outstanding bet.</value>
        public decimal CallAmount
        {
            // This is the current bet amount minus the previous bet amount. For example, 40 − 10 =
            // 30.
            get { return CurrentTurn != null ? CurrentTurn.CurrentBetAmount - CurrentTurn.PreviousBetAmount : 0; }
        }

        /// <summary>Gets the amount it takes to raise the outstanding bet - it is the minimum amount that must be spent to effectively raise or then bet an outstanding bet.</summary>
        /// <value>The amount it takes to raise the outstanding bet.</value>
        public decimal RaiseBetAmount
        {
            get { return CurrentTurn != null ? CurrentTurn.RaiseBetAmount : 0; }
        }

        public decimal PotBetAmount
        {
            get { return CurrentTurn != null ? CurrentTurn.PotBetAmount : 0; }
        }

        public decimal HalfPotBetAmount
        {
            get { return CurrentTurn != null ? CurrentTurn.HalfPotBetAmount : 0; }
        }

        /// <summary>Gets the amount it takes to bet or raise the outstanding bet.</summary>
        /// <value>The amount it takes to bet or raise the outstanding bet.</value>
        /// <remarks>Any bet amount lower than this will be treated as if at least a minimum bet was chosen.</remarks>
        public decimal MinimumBet
        {
            // Caps the raise amount at the stack limit; for example, a raise amount of 40 with a
            // maximum of 25 gives 25.
            get { return CurrentTurn != null ? Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount) : 0; }
        }
        
        public decimal MaximumBet
        {
            get { return CurrentTurn != null ? CurrentTurn.MaximumBetAmount : 0; }
        }

        public List<decimal> RaiseAmounts
        {
            // TableState is created in the constructor, so the empty-list branch is reached only
            // if it is null.
            get { return TableState == null ? new List<decimal>() : TableState.RaiseAmounts; }
        }

        /// <summary>Gets the raise increment.</summary>
        /// <value>The raise increment.</value>
        public decimal RaiseIncrement
        {
            get { return CurrentTurn != null ? CurrentTurn.RaiseIncrement : 0; }
        }

        /// <summary>
        /// Returns None whenever it is not the local player's turn, so IsValidAction is false for
        /// every action off-turn.
        /// </summary>
        public PokerPlayerActions AvailableActions
        {
            get
            {
                if (!IsMyTurn)
                {
                    return PokerPlayerActions.None;
                }
                return CurrentTurn.AvailableActions;
            }
        }

        /// <summary>Gets the game event type.</summary>
        /// <value>The game event type.</value>
        public PokerEventType GameEventType
        {
            // Sit-and-go or regular tournament is chosen by the tournament header flag; all other
            // headers are ring games.
            get
            {
                if (IsTournament)
                {
                    return ((this.Game.Header as TournamentHeader).IsSitnGo) ? PokerEventType.SitAndGo : PokerEventType.Tournament;
                }
                else
                {
                    return PokerEventType.Ring;
                }
            }
        }

        /// <summary>Gets a object that contains the stats of the current player at the table</summary>
        public PlayerStats MyStats
        {
            get { return (Game as PokerGame).PlayerStats; }
        }

        public PokerGameController PokerController
        {
            // Null when the game controller is not a PokerGameController, which the stake and
            // buy-in properties check for.
            get { return GameController as PokerGameController; }
        }

        public bool IsChatDisabled
        {
            get { return m_bIsChatDisabled; }
            set { m_bIsChatDisabled = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Requires initialization. If base.Start fails, nothing else runs. Otherwise a pending
        /// table-move or round-bye notice is shown and fresh table state is queued.
        /// </summary>
        public override bool Start()
        {
            CheckIsInitialized();

            if (!base.Start())
            {
                return false;
            }

            if (PokerController.TableMovedFlag)
            {
                // The move flag is consumed here so the moved-table message appears once per move.
                PokerController.TableMovedFlag = false;

                long curTable = PokerController.LastTableId;
                if (curTable != -1) // this is not a revisit so don't show
                {
                    // Shows the message only when the table id changed and a seat is held. Seat
                    // numbers are zero-based internally, so seat 3 is shown as 4.
                    if ((PokerController.TableId != curTable) && (PokerController.PlayerSeatNo != INVALID_SEATNO))
                    {
                        m_GameMessageManager.Add(
                            MOVETABLEMSG_ID,
                            Translator.Translate(TranslationId.GameMessage_MovedTable, PokerController.TableId, PokerController.PlayerSeatNo + 1),
                            TimeSpan.FromSeconds(3));

                        //Request Table State so we update the HUD with new seat no
                        this.QueueGameCommand(new Poker_UpdateStateCmd());
                    }
                }
            }

            // Unlike the move flag, the bye flag is read here without being reset, and the bye
            // message is shown each time Start sees it set.
            if (PokerController.RoundByeFlag)
            {
                m_GameMessageManager.Add(
                    GAMEMSG_ID_STATUS,
                    Translator.Translate(TranslationId.GameMessage_ReceivedRandomByeForRound));
                //Request Table State so we update the HUD with new seat no
                this.QueueGameCommand(new Poker_UpdateStateCmd());
            }

            return true;
        }

        /// <summary>
        /// Applies local bookkeeping for some command types and then forwards every command to the
        /// controller. The local changes happen before the controller executes the command.
        /// </summary>
        public override void ExecuteGameCommand(GameCommand cmd)
        {
            CheckIsInitialized();

            if (cmd is Poker_SitOutNextHandCmd)
            {
                // Remembers whether the user asked to sit out, which later blocks automatic sit-in
                // after an auto rebuy.
                m_UserClickedSitOut = (cmd as Poker_SitOutNextHandCmd).SitOut;
            }
            else if (cmd is Poker_BuyInCmd)
            {
                // A buy-in clears the pending buy-in offer and resets the wait-list position to
                // -1, the value the wait-list handler also uses for not listed.
                TableState.ActiveBuyIn = null;
                TableState.WaitListPosition = -1;
            }
            else if (cmd is Poker_CancelBuyInCmd)
            {
                if (TableState.ActiveBuyIn != null)
                {
                    TableState.ActiveBuyIn = null;
                }
                TableState.WaitListPosition = -1;
            }
            else if (cmd is Poker_SitInCmd || cmd is Poker_RequestSeatCmd)
            {
                // Sitting in or requesting a seat clears a pending sit-out-next-hand option.
                if (PokerGame.InstanceOptions.SitOutOnNextHand)
                {
                    PokerGame.InstanceOptions.SitOutOnNextHand = false;
                }
            }

            GameController.ExecuteGameCommand(cmd);
        }

        /// <summary>
        /// Mirrors the required flag onto the local seat actor before the base call. The seat's
        /// countdown is the normal plus extra time, so 15 s plus 30 s shows 45 s.
        /// </summary>
        protected override void SetActionRequired(bool required, TimeSpan timeOut, TimeSpan extraTimeOut)
        {
            PokerPlayer me = GetMe();
            if (me != null)
            {
                me.ActionRequired = required;
                me.ActionRequiredTimeout.Value = timeOut + extraTimeOut;
            }
            base.SetActionRequired(required, timeOut, extraTimeOut);
        }

        /// <summary>
        /// Clears the local seat's required flag and countdown before the base completion handling.
        /// </summary>
        protected override void SetActionCompleted()
        {
            PokerPlayer me = GetMe();
            if (me != null)
            {
                me.ActionRequired = false;
                me.ActionRequiredTimeout.Value = TimeSpan.Zero;
            }
            base.SetActionCompleted();
        }

        /// <summary>
        /// Sends a leave command once, only if none was sent yet and the session is connected. A
        /// SessionException is swallowed, and the finally block marks the command as sent even when
        /// sending failed.
        /// </summary>
        protected override void OnClosing()
        {
            if (!m_bLeaveTableCommandSent)
            {
                try
                {
                    ServiceLocator.Get<IMetricsManager>().Report("LeaveTable_Dialog");
                    if (GameController.SessionState.IsConnected)
                    {
                        this.ExecuteGameCommand(new Poker_LeaveTableCmd());
                    }
                }
                catch (SessionException)
                {
                }
                finally
                {
                    m_bLeaveTableCommandSent = true;
                }
            }

            // After leaving, the stats session ends and the hand log records the departure and
            // closes the current hand.
            if (MyStats != null)
            {
                MyStats.EndSession();
            }

            if (HandLog != null)
            {
                HandLog.Add("Player left the table");
                HandLog.EndHand();
            }
            // A seated tournament player is marked as no longer seated on the tournament header
            // before base closing.
            if (this.IsTournament && this.IsSeatAssigned)
            {
                (this.Header.GameHeader as TournamentHeader).IsUserSeated = false;
            }
            base.OnClosing();
        }

        /// <summary>
        /// Order matters here. Base initialization sets Game and GameController, which
        /// PokerController, Currency and the seat states depend on. The table and seats are built
        /// before handlers are subscribed, so no controller event reaches an empty seat list.
        /// </summary>
        public override void Initialize(ZoneHeader zoneHdr, GameBase game, GameController controller)
        {
            DebugUtil.Assert(!IsInitialized, "Already Initialized");
            base.Initialize(zoneHdr, game, controller);

            AddActor(m_Table);
            m_Table.Reset();
            // Seeds the table from the controller's cached table state instead of waiting for the
            // first server update.
            m_Table.SetState(PokerController.TableState);

			// Create battleground for players states and actions 
            for (int i = 0; i < MAX_SEATS; i++)
            {
                PokerPlayer p = new PokerPlayer(this);
                // The controller must expose at least MAX_SEATS player states; seat i takes state
                // i.
                PlayerState st = PokerController.PlayerStates[i];
                // Stamps the seat number so that list index and SeatNo agree for each slot.
                st.SeatNo = i;
                p.SetState(st);
                m_Players.Add(p);
                AddActor(p);
            }

            AddActor(m_GameMessageManager = new GameMessageManager(this));

            // Table amounts use the real currency, while the total pot starts at zero in
            // DisplayCurrency.
            m_Table.Currency = Currency;

            // Sets currency for a table object
            m_Table.TotalPot = new Money(DisplayCurrency, 0);

            // Subscribe to controller
            m_bRecord = false;
            // Bet amount changes on the current turn refresh the bet button through
            // OnCurrentTurn_PropertyChanged.
            TableState.CurrentTurn.PropertyChanged += OnCurrentTurn_PropertyChanged;

	        // Each handler added here is removed again in OnDisposeGameController; a new
	        // subscription needs a matching removal there.
	        PokerController.OnSessionChanged += PokerController_OnSessionChanged;
            PokerController.OnTableConnected += PokerController_OnTableConnected;
            PokerController.OnTableDisconnect += PokerController_OnTableDisconnect;
            PokerController.OnPlayerLeave += PokerController_OnPlayerLeave;

            PokerController.OnTableSeatStateBegin += PokerController_OnTableSeatStateBegin;
            PokerController.OnTableSeatState += PokerController_OnTableSeatState;
            PokerController.OnTableSeatStateCompleted += PokerController_OnTableSeatStateCompleted;
            PokerController.OnTableState += PokerController_OnTableState;
            PokerController.OnTablePlayerTurn += PokerController_OnTablePlayerTurn;
			PokerController.OnTableHandStart += PokerController_OnTableHandStart;
			PokerController.OnTableHandEnd += PokerController_OnTableHandEnd;
			PokerController.OnTableQueryMuck += PokerController_OnTableQueryMuck;
			PokerController.OnTableDealCards += PokerController_OnTableDealCards;
			PokerController.OnTableStartShowDown += PokerController_OnTableStartShowDown;
			PokerController.OnTableShowDown += PokerController_OnTableShowDown;

            PokerController.OnTablePlayerChat += PokerController_OnTablePlayerChat;
            PokerController.OnTableDealerChat += PokerController_OnTableDealerChat;
            PokerController.OnTableError += PokerController_OnTableError;
            PokerController.OnTableSeatReserved += PokerController_OnTableSeatReserved;

            PokerController.OnTableReqSeatDenied += PokerController_OnTableReqSeatDenied;
            
            // The recorded-message feed is subscribed only when m_bRecord is true at this point.
            if (m_bRecord)
            {
                PokerController.OnRecIMsg += PokerController_OnRecIMsg;
            }

            PokerController.OnTablePlayerCPBalance += PokerController_OnTablePlayerCPBalance;

            PokerController.OnTablePlayerRebuyStatus += PokerController_OnTablePlayerRebuyStatus;
            PokerController.OnTablePlayerRoundBye += PokerController_OnTablePlayerRoundBye;

            PokerController.OnTableHandMuckedCards += PokerController_OnTableHandMuckedCards;
            PokerController.OnTableShowCards += PokerController_OnTableShowCards;
            PokerController.OnTableStatistics += PokerController_OnTableStatistics;
            PokerController.OnTableTournamentStatistics += PokerController_OnTableTournamentStatistics;
            PokerController.OnTableTournamentInfo += PokerController_OnTableTournamentInfo;

            PokerController.OnTableWaitBreakStart += PokerController_OnTableWaitBreakStart;
            PokerController.OnTableWaitRoundStart += PokerController_OnTableWaitRoundStart;
            PokerController.OnTableWaitTournamentStart += PokerController_OnTableWaitTournamentStart;
            PokerController.OnTableInBreak += PokerController_OnTableInBreak;
            PokerController.OnSwitchHost += PokerController_OnSwitchHost;

            // Copies stakes and any active buy-in from the controller before the first state
            // request.
            UpdateFromSharedSessionData();

            // if not connected then wait for a ShortResume.
            // else,
            // The send queue is enabled so that table state query can be processed
            // query table state here instead of waiting for callback from poker controller.
            EnableSendQueuedCommands = PokerController.IsTableConnected;
            this.QueueGameCommand(new Poker_UpdateStateCmd());
        }

        public override void RefreshPlayersState()
        {
            // Delegates to the controller only when it is a PokerGameController; otherwise the
            // call does nothing.
            if (this.GameController is PokerGameController)
            {
                (this.GameController as PokerGameController).RefreshPlayersState();
            }
        }

        #endregion

        #region protected / private Methods

        /// <summary>
        /// Empties the listener lists before base disposal so that no subscriber is raised from
        /// this zone afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // clear event listners
            m_ReceivedPlayerChat.Clear();
            m_ReceivedDealerChat.Clear();
            m_ReceivedSeatReserved.Clear();
            m_ReceivedTableError.Clear();
            m_ReceivedTableHandStart.Clear();
            m_ReceivedTableHandEnd.Clear();
            m_ReceivedTableShowdown.Clear();
            m_ReceivedTableSeatState.Clear();
            m_ShowWaitList.Clear();

            base.Dispose(disposing);
        }

        //called after this closed
        protected override void OnDisposeGameController(GameController controller)
        {
            // unsubscribe to controller
            PokerGameController pokerController = controller as PokerGameController;
            // Uses the controller passed in, so unsubscription does not depend on the
            // GameController property still being set.
            if (pokerController != null)
            {
                pokerController.OnSessionChanged -= PokerController_OnSessionChanged;
                pokerController.OnTableConnected -= PokerController_OnTableConnected;
                pokerController.OnTableDisconnect -= PokerController_OnTableDisconnect;
                pokerController.OnPlayerLeave -= PokerController_OnPlayerLeave;
                pokerController.OnTableSeatStateBegin -= PokerController_OnTableSeatStateBegin;
                pokerController.OnTableSeatState -= PokerController_OnTableSeatState;
                pokerController.OnTableSeatStateCompleted -= PokerController_OnTableSeatStateCompleted;
                pokerController.OnTableState -= PokerController_OnTableState;
                pokerController.OnTablePlayerTurn -= PokerController_OnTablePlayerTurn;
			    pokerController.OnTableHandStart -= PokerController_OnTableHandStart;
			    pokerController.OnTableHandEnd -= PokerController_OnTableHandEnd;
			    pokerController.OnTableQueryMuck -= PokerController_OnTableQueryMuck;
			    pokerController.OnTableDealCards -= PokerController_OnTableDealCards;
			    pokerController.OnTableStartShowDown -= PokerController_OnTableStartShowDown;
			    pokerController.OnTableShowDown -= PokerController_OnTableShowDown;
                pokerController.OnTablePlayerChat -= PokerController_OnTablePlayerChat;
                pokerController.OnTableDealerChat -= PokerController_OnTableDealerChat;
                pokerController.OnTableError -= PokerController_OnTableError;
                pokerController.OnTableSeatReserved -= PokerController_OnTableSeatReserved;
                pokerController.OnTableReqSeatDenied -= PokerController_OnTableReqSeatDenied;
                pokerController.OnRecIMsg -= PokerController_OnRecIMsg;
                pokerController.OnTablePlayerCPBalance -= PokerController_OnTablePlayerCPBalance;
                pokerController.OnTablePlayerRebuyStatus -= PokerController_OnTablePlayerRebuyStatus;
                pokerController.OnTablePlayerRoundBye -= PokerController_OnTablePlayerRoundBye;
                pokerController.OnTableHandMuckedCards -= PokerController_OnTableHandMuckedCards;
                pokerController.OnTableShowCards -= PokerController_OnTableShowCards;
                pokerController.OnTableStatistics -= PokerController_OnTableStatistics;
                pokerController.OnTableTournamentStatistics -= PokerController_OnTableTournamentStatistics;
                pokerController.OnTableTournamentInfo -= PokerController_OnTableTournamentInfo;
                pokerController.OnTableWaitBreakStart -= PokerController_OnTableWaitBreakStart;
                pokerController.OnTableWaitRoundStart -= PokerController_OnTableWaitRoundStart;
                pokerController.OnTableWaitTournamentStart -= PokerController_OnTableWaitTournamentStart;
                pokerController.OnTableInBreak -= PokerController_OnTableInBreak;
                pokerController.OnSwitchHost -= PokerController_OnSwitchHost;
            }
            // Base handling runs after the poker handlers are removed.
            base.OnDisposeGameController(controller);
        }

        private void PokerController_OnSessionChanged(object sender, EventArgs args)
        {
            // A session change refreshes stakes and the active buy-in from the controller.
            UpdateFromSharedSessionData();
        }

        #region poker controller Event Handlers

        /// <summary>
        /// On connect, sending of queued commands follows the controller's connection state, and a
        /// pending auto seat request is released so that it can be sent again. The current hand id
        /// is recorded, with FirstHandID set only the first time, and a state update is executed
        /// immediately rather than queued.
        /// </summary>
        private void PokerController_OnTableConnected()
        {
            CheckIsInitialized();

            EnableSendQueuedCommands = PokerController.IsTableConnected;
            reconnectReqSeatPending = false;

            UpdateFromSharedSessionData();

            m_Table.CurrentHandID = PokerController.CurHandID;
            if (string.IsNullOrEmpty(m_Table.FirstHandID))
            {
                m_Table.FirstHandID = m_Table.CurrentHandID;
            }

            this.ExecuteGameCommand(new Poker_UpdateStateCmd());
        }

        private void PokerController_OnTableDisconnect()
        {
            CheckIsInitialized();

            // A table disconnect closes the zone.
            Close("poker controller tabledisconnect");
        }

        /// <summary>
        /// Points the game header at the new host and port and shows a switching-server message for
        /// the given delay.
        /// </summary>
        private void PokerController_OnSwitchHost(string host, int port, int delaySecs)
        {
            this.Game.Header.ChangeHostAndPort(host, port);
            m_GameMessageManager.Add(
                GAMEMSG_ID_STATUS,
                Translator.Translate(TranslationId.GameMessage_SwitchingServer),
                TimeSpan.FromSeconds(delaySecs));
        }

        /// <summary>
        /// Rebuilds the stake from the controller's low and high stakes, ante and small blind in
        /// DisplayCurrency, and copies the active buy-in. It runs at initialization, on session
        /// change, on connect, on seat reserved and on a new blind level.
        /// </summary>
        private void UpdateFromSharedSessionData()
        {
            Stake stake = new Stake(
                                PokerController.LowStake,
                                PokerController.HiStake,
                                PokerController.Ante,
                                PokerController.SmallBlind,
                                DisplayCurrency
                              );
            this.TableState.CurrentStakes = stake;

            this.TableState.ActiveBuyIn = PokerController.ActiveBuyIn;
        }

        /// <summary>
        /// Central dispatcher for dealer messages. The parameter strings are positional, and p[0]
        /// is the seat number for most seat-related types. After the type-specific branch, betting
        /// types also set the seat's LastAction, the hand log gets the line when seated, and
        /// ReceivedDealerChat is raised.
        /// </summary>
        private void PokerController_OnTableDealerChat(DealerChatType dealerChat, params string[] p)
        {
            CheckIsInitialized();

            // Street and deal markers start a new betting round: turn state is cleared, flop
            // tracking is updated, and MadeActionThisRound is reset so that pre-actions and
            // fixed-limit options behave as unacted.
            if (dealerChat == DealerChatType.Flop
            || dealerChat == DealerChatType.Turn
            || dealerChat == DealerChatType.River
            || dealerChat == DealerChatType.HoleCards
            || dealerChat == DealerChatType.ThirdStreet
            || dealerChat == DealerChatType.FourthStreet
            || dealerChat == DealerChatType.FifthStreet
            || dealerChat == DealerChatType.Vela)
            {
                ResetAllTurnState();

                if (dealerChat == DealerChatType.HoleCards)
                {
                    // Hole cards start a deal before any board, so the table is marked as not
                    // flopped.
                    this.TableState.TableFlopped = false;
                }
                else if (dealerChat == DealerChatType.Flop)
                {
                    // Flopped records whether the local player reached the flop; a player who
                    // folded preflop gets TableFlopped true but Flopped false.
                    this.TableState.TableFlopped = true;

                    if (this.TableState.Folded)
                        this.TableState.Flopped = false;
                    else
                        this.TableState.Flopped = true;
                }

                // An armed FoldToAnyBet survives street changes; any other armed pre-action is
                // dropped at a new street.
                if (this.TableState.ActivePreAction != PreActions.FoldToAnyBet)
                {
                    this.TableState.ActivePreAction = PreActions.None;
                }

                this.TableState.MadeActionThisRound = false;
            }
            else if (dealerChat == DealerChatType.StartGame)
            {
                // Clears earlier messages. p[0] is the number of seconds until the start,
                // defaulting to 0 when unparsable.
                m_GameMessageManager.Clear();

                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int timeout = ConvertUtil.ToIntInvariant(p[0], 0);
                if (IsTournament)
                {
                    // When fewer than MAX_SEATS (10) seconds remain before a tournament starts,
                    // the zone is briefly flagged as needing action around the turn sound.
                    if (timeout < MAX_SEATS)
                    {
                        // play sound when a tournament is almost ready to play.
                        this.SetActionRequired(true, TimeSpan.Zero);
                        PlaySound(SoundConstants.turnSound, SoundLevel.Alert);
                        this.SetActionRequired(false, TimeSpan.Zero);
                    }

                    // Under 30 seconds the "starts shortly" text names the tournament, and
                    // messages last the announced time; for example, 20 seconds shows the short
                    // notice for 20 s, while 120 seconds shows the general start message for 120
                    // s.
                    if (timeout < 30)
                    {
                        m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentStartShortly, (Game.Header as TournamentHeader).Description), TimeSpan.FromSeconds(timeout));
                        this.SetActionRequired(true, TimeSpan.Zero);
                        if (PokerGame.Options.General.AutoFocusOnActionRequired)
                        {
                            this.SetActionRequired(false, TimeSpan.Zero);
                        }
                        else
                        {
                            this.SetActionRequired(false, TimeSpan.Zero);
                        }
                    }
                    else
                    {
                        m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentStart), TimeSpan.FromSeconds(timeout));
                    }
                }
                else
                {
                    if (timeout < 30)
                    {
                        m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_GameStartShortly), TimeSpan.FromSeconds(timeout));
                    }
                    else
                    {
                        m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_GameStart), TimeSpan.FromSeconds(timeout));
                    }
                }
            }
            else if (dealerChat == DealerChatType.WaitForRebuy)
            {
                // p[0] is the seat and p[2] the rebuy window in seconds, defaulting to 15. For the
                // local seat the zone enters rebuy wait, starts a countdown, rebuilds the buttons
                // so that Rebuy and CancelRebuy can appear, and shows a 3-second notice.
                DebugUtil.AssertIndex(p, 2, "List index invalid");

                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                TimeSpan timeout = TimeSpan.FromSeconds(ConvertUtil.ToDoubleInvariant(p[2], 15));
                if (IsSeatAssigned && seatNo == this.TableState.MySeatNo)
                {
                    this.TableState.WaitForRebuy = true;
                    this.SetActionRequired(true, timeout, TimeSpan.Zero);
                    DetermineActionStates();
                    m_GameMessageManager.Add(REBUYMSG_ID, String.Format("You have {0} seconds to rebuy", timeout.TotalSeconds), TimeSpan.FromSeconds(3));
                }

                // The table-wide countdown message is shown when no rebuy wait is marked as
                // active, or when the stored rebuy TimeOut reports expired; the rebuy status
                // handler clears m_Rebuying.
                if ((!m_Rebuying || (m_RebuyingTimeOut!= null && m_RebuyingTimeOut.IsExpired)))
                {
                    m_GameMessageManager.Add(REBUYMSG_ID, Translator.Translate(TranslationId.ChatMessage_TournamentPlayersRebuySecondsLeft, timeout.TotalSeconds), TimeSpan.FromSeconds(timeout.TotalSeconds));
                    m_Rebuying = true;
                    // record the start time for the rebuy wait - add a small buffer for the server/connection overhead
                    m_RebuyingTimeOut = new TimeOut(TimeSpan.FromSeconds(timeout.TotalSeconds + 3));
                    m_RebuyingTimeOut.Remaining = TimeSpan.Zero;
                }
            }
            else if (dealerChat == DealerChatType.RebuyCompleted)
            {
                // Short fixed notices for the rebuy outcome, also reached from the rebuy status
                // handler with no parameters.
                m_GameMessageManager.Add(REBUYMSG_ID, "Rebuy Completed", TimeSpan.FromSeconds(2));
            }
            else if (dealerChat == DealerChatType.RebuyRefunded)
            {
                m_GameMessageManager.Add(REBUYMSG_ID, "Rebuy Refunded", TimeSpan.FromSeconds(2));
            }
            else if (dealerChat == DealerChatType.BreakStart)
            {
                // p[0] is the remaining seconds, p[1] the break type and p[2] the extended flag;
                // these are passed on to build the break-started message.
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int remainingSeconds = ConvertUtil.ToIntInvariant(p[0], 0);
                BreakType breakType = ConvertUtil.ToEnum<BreakType>(p[1], BreakType.Unknown);
                bool extended = ConvertUtil.ToBool(p[2], false);
                TranslateBreakStarted(remainingSeconds, breakType, extended);
            }
            else if (dealerChat == DealerChatType.CloseTable)
            {
                // The optional p[0] sets both the message duration and the close delay, defaulting
                // to 15 seconds when absent.
                TimeSpan timeout = TimeSpan.FromSeconds(p.Length > 0 ? ConvertUtil.ToIntInvariant(p[0], 15) : 15);
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TableClosed), timeout);
                Close(timeout, "dealer chat");
            }
            else if (dealerChat == DealerChatType.DisconnectObserver)
            {
                // Observers get a fixed 15-second notice and a delayed close.
                TimeSpan timeout = TimeSpan.FromSeconds(15);
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_ObserverTableClosed), timeout);
                Close(timeout, "dealer chat observer close");
            }
            else if (dealerChat == DealerChatType.NewBlindLevel)
            {
                // Stakes are refreshed first so that the 4-second blinds message shows the new
                // level.
                UpdateFromSharedSessionData();
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_BlindsIncreasing, FormatUtil.FormatStake(this.TableState.CurrentStakes, this.Limit)), TimeSpan.FromSeconds(4), false);
            }
            else if (dealerChat == DealerChatType.WinPot || dealerChat == DealerChatType.WinHiPot || dealerChat == DealerChatType.WinLoPot)
            {
                // p[0] is the winning seat. It marks WonHand for the local seat and tags the
                // winner's LastAction; the seat number is used directly as a list index, so it
                // must lie within the ten created seats.
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if (seatNo != INVALID_SEATNO)
                {
                    if (seatNo == this.TableState.MySeatNo)
                    {
                        this.TableState.WonHand = true;
                    }

                    PokerPlayer player = this.PlayersList[seatNo];
                    if (player != null)
                    {
                        player.LastAction = PokerPlayerActions.Client_Winner;
                    }
                }
            }
            else if (dealerChat == DealerChatType.WaitListPosition)
            {
                // p[0] is the queue position (-1 when not listed) and p[1] the queue length. The
                // action states are rebuilt so that the join or leave wait-list button matches the
                // new position.
                DebugUtil.AssertIndex(p, 1, "List index invalid");
                int position = ConvertUtil.ToIntInvariant(p[0], -1);
                int listLength = ConvertUtil.ToIntInvariant(p[1], 0);
                this.TableState.WaitListPosition = position;
                this.TableState.WaitListLength = listLength;

                bool seatedAndWatingList = (position > -1) && IsSeatAssigned;
                this.DetermineActionStates();
            }
            else if (dealerChat == DealerChatType.Fold)
            {
                // When the server reports the local player's fold, the table is marked folded and
                // FoldedCards is set from the current hole cards.
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if (seatNo == this.TableState.MySeatNo)
                {
                    m_Table.Folded = true;

                    PokerPlayer me = GetMe();
                    me.FoldedCards.Set(me.Cards, true);
                }
            }
            else if (dealerChat == DealerChatType.ReturnBet)
            {
                // p[2] is the returned amount, which is subtracted from that seat's current bet; a
                // bet of 100 with 40 returned becomes 60.
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                decimal amount = ConvertUtil.ToDecimalInvariant(p[2], 0);
                if (seatNo != INVALID_SEATNO)
                {
                    PokerPlayer player = GetPlayerAtSeat(seatNo);
                    player.UpdateCurrentBet(player.CurrentBet.Amount - amount);
                }
            }
            else if (dealerChat == DealerChatType.PostSB)
            {
                // The blind and bring-in branches record only the local player's posts. These
                // types also pass through the LastAction section below.
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if ((seatNo != INVALID_SEATNO) && (seatNo == this.TableState.MySeatNo))
                {
                    this.TableState.PostedSB = true;                    
                }
            }
            else if (dealerChat == DealerChatType.PostBB)
            {
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if ((seatNo != INVALID_SEATNO) && (seatNo == this.TableState.MySeatNo))
                {
                    this.TableState.PostedBB = true;    
                }
            }
            else if (dealerChat == DealerChatType.BringIn)
            {
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if ((seatNo != INVALID_SEATNO) && (seatNo == this.TableState.MySeatNo))
                {
                    this.TableState.PostedBringIn = true;
                }
            }
            else if (dealerChat == DealerChatType.EliminateFromTournament)
            {
                // p[0] is the seat, p[2] the finishing rank, p[3] the new table id and p[4]
                // whether re-entry is allowed (default true). Only the local seat is handled: turn
                // state is cleared and a 10-second elimination notice shows the place when the
                // rank is above -1.
                DebugUtil.AssertIndex(p, 2, "List index invalid");

                GameLobby gameLobby = ServiceLocator.Get<GameLobby>();

                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);

                if (IsSeatAssigned && seatNo == this.TableState.MySeatNo)
                {
                    this.ResetAllTurnState();
                    int rankNo = ConvertUtil.ToIntInvariant(p[2], INVALID_SEATNO);
                    int newtableid = ConvertUtil.ToIntInvariant(p[3], INVALID_SEATNO);
                    bool reentryAllowed = ConvertUtil.ToBool(p[4], true);

                    if (rankNo > -1) 
                    {
                        m_GameMessageManager.AppendOrAdd(GAMEMSG_ID_TOURNY_ELIMINATED, Translator.Translate(TranslationId.GameMessage_ElimiatedFromTournament, FormatUtil.FormatPlace(rankNo)), TimeSpan.FromSeconds(10));
                    }
                    else
                    {
                        m_GameMessageManager.AppendOrAdd(GAMEMSG_ID_TOURNY_ELIMINATED, Translator.Translate(TranslationId.GameMessage_ElimiatedFromTournamentWithoutPlace), TimeSpan.FromSeconds(10));
                    }

                    // For tournaments, the header is marked as unregistered, unseated and
                    // eliminated. When the rank is known, the server's re-entry flag either raises
                    // the re-entry event or marks the re-entry limit as reached. The lobby list is
                    // refreshed depending on the header's IsReEntryAllowed setting.
                    if (IsTournament)
                    {
                        if (gameLobby != null && !(this.Header.GameHeader as TournamentHeader).IsReEntryAllowed)
                        {
                            gameLobby.RefreshConnectedGames();
                        }
                        (this.Header.GameHeader as TournamentHeader).IsUserRegistered = false;
                        (this.Header.GameHeader as TournamentHeader).IsUserSeated = false;
                        (this.Header.GameHeader as TournamentHeader).IsUserEliminated = true;
                        LogChannel.Info("PokerTableZone::PokerController_OnTableDealerChat --> User has been eliminated (IsUserRegistered:false/IsUserSeated:false/IsUserEliminated:true) ", null);

                        if(rankNo > -1)
                        {
                            if (reentryAllowed == true)
                            {
                                LogChannel.Info("PokerTableZone::PokerController_OnTableDealerChat --> User can reenter to tableId:" + newtableid, null);
                                this.PokerController_OnTableTournamentReEnter((this.Header.GameHeader as TournamentHeader).TournamentID, newtableid);
                            }
                            else
                            {
                                LogChannel.Info("PokerTableZone::PokerController_OnTableDealerChat --> User cannot reenter due to max times reached" , null);
                                (this.Header.GameHeader as TournamentHeader).MaxReEnteredTimesReached = true;
                                if (gameLobby != null && (this.Header.GameHeader as TournamentHeader).IsReEntryAllowed)
                                {
                                    gameLobby.RefreshConnectedGames();
                                }
                            }
                        }
                    }

                    // Rebuilds the buttons after elimination so that actions tied to the seat are
                    // recalculated.
                    DetermineActionStates();
                }
            }
            else if (dealerChat == DealerChatType.PauseTournament)
            {
                // Pausing clears turn state and shows the paused notice with no duration argument.
                ResetAllTurnState();
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentPaused));
            }
            else if (dealerChat == DealerChatType.ResumeTournament)
            {
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentResumed), TimeSpan.FromSeconds(5), false);
            }
            else if (dealerChat == DealerChatType.WinTournament)
            {
                // p[0] is the winner's seat and p[1] the winner's name. The local winner sees the
                // win text and others see the opponent-win text. Completing the tournament state
                // lets DetermineActionStates drop SitIn, since it checks IsCancelledOrComplete.
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int winnerSeatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                string winnerName = ConvertUtil.ToString(p[1], String.Empty);
                if (IsSeatAssigned && TableState.MySeatNo == winnerSeatNo)
                {
                    m_GameMessageManager.AppendOrAdd(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_WinTournament));
                }
                else
                { 
                    m_GameMessageManager.AppendOrAdd(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_OppenentWinTournament, winnerName));
                }

                if (IsTournament)
                {
                    (Game.Header as TournamentHeader).ForceSetTournamentState(TournamentState.Completed);
                }

                DetermineActionStates();
            }
            else if (dealerChat == DealerChatType.WinRound)
            {
                // Only the local seat gets a round-win notice; other winners produce no message
                // here.
                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int winnerSeatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);

                if (IsSeatAssigned && winnerSeatNo == this.TableState.MySeatNo)
                {
                    m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_WinRound));
                }
            }
            else if (dealerChat == DealerChatType.CancelTournament)
            {
                // The 55-second delay is used for both the notice and the close. Table state is
                // fully reset before the buttons are rebuilt.
                TimeSpan disconnectDelay = TimeSpan.FromSeconds(55);

                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_CancelTournament), disconnectDelay);

                if (IsTournament)
                {
                    (Game.Header as TournamentHeader).ForceSetTournamentState(TournamentState.Cancelled);
                }

                RestAllTableState();
                DetermineActionStates();

                Close(disconnectDelay, "tournament cancelled");
            }
            else if (dealerChat == DealerChatType.BreakEnd)
            {
                // Break end removes the status message that the break notices used.
                m_GameMessageManager.Remove(GAMEMSG_ID_STATUS);
            }
            else if (dealerChat == DealerChatType.AbortHand)
            {
                //Reset turn state on abort hand, so action buttons are not displayed when its not action time
                ResetAllTurnState();
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_HandAborted), TimeSpan.FromSeconds(5), false);
            }
            else if (dealerChat == DealerChatType.TablePlayerMoved)
            {
                DebugUtil.AssertIndex(p, 2, "List index invalid");

                // p[0] is the new zero-based seat, shown plus one, and p[2] the new table id; a
                // fresh state update is then queued.
                int seatNo = ConvertUtil.ToIntInvariant(p[0], 0) + 1;
                int newTable = ConvertUtil.ToIntInvariant(p[2], 0);
                m_GameMessageManager.Add(MOVETABLEMSG_ID, Translator.Translate(TranslationId.GameMessage_MovedTable, newTable, seatNo), TimeSpan.FromSeconds(3), false);

                //Request Table State so we update the HUD with new seat no
                this.QueueGameCommand(new Poker_UpdateStateCmd());
            }
            else if (dealerChat == DealerChatType.BuyIn || dealerChat == DealerChatType.BuyInHand)
            {
                //Implies player auto reupped
                if (!IsTournament)
                {
                    // After an automatic rebuy, a seated player who is sitting out is sat back in
                    // when they have chips, the buy-in names them in p[1], they did not click sit
                    // out, and a rebuy attempt is pending. For BuyInHand this check runs only
                    // while the attempt is pending, and the pending flag is cleared inside this
                    // check.
                    PokerPlayer me = GetMe();
                    if (IsSeatAssigned && IsSittingOut && (dealerChat!= DealerChatType.BuyInHand || m_AttemptingAutoRebuy))
                    {
                        if (!me.Money.IsZero && Object.Equals(me.PlayerName, p[1]) && !m_UserClickedSitOut && m_AttemptingAutoRebuy)
                        {
                            ActionSitIn();
                        }
                        m_AttemptingAutoRebuy = false;
                    }
                }
            }

            // setup last action for players
            if (dealerChat == DealerChatType.AllIn
            || dealerChat == DealerChatType.Bet
            || dealerChat == DealerChatType.Call
            || dealerChat == DealerChatType.Check
            || dealerChat == DealerChatType.Fold
            || dealerChat == DealerChatType.Raise_
            || dealerChat == DealerChatType.PostSB
            || dealerChat == DealerChatType.PostBB
            || dealerChat == DealerChatType.PostDB
            || dealerChat == DealerChatType.BringIn)
            {
                // The enum name is reused as a PokerPlayerActions name; "Raise_" is cut at the
                // underscore to "Raise", and names with no matching action fall back to None.
                String enumString = dealerChat.ToString();
                if (dealerChat == DealerChatType.Raise_)
                {
                    enumString = enumString.Substring(0, enumString.IndexOf("_"));
                }

                DebugUtil.AssertIndex(p, 0, "List index invalid");
                int seatNo = ConvertUtil.ToIntInvariant(p[0], INVALID_SEATNO);
                if (seatNo != INVALID_SEATNO)
                {
                    PokerPlayer player = GetPlayerAtSeat(seatNo);
                    // Assigning None first means a repeated action, such as two calls in a row,
                    // still moves the property through a different value.
                    player.LastAction = PokerPlayerActions.None;
                    player.LastAction = ConvertUtil.ToEnum(enumString, PokerPlayerActions.None);
                }
            }

            // Dealer lines reach the hand log only for seated players; the event below is raised
            // either way.
            if (IsSeatAssigned)
            {
                HandLog.AddDealerChat(this, dealerChat, p);
            }
            m_ReceivedDealerChat.Raise(this, new PokerDealerChatArgs(this, dealerChat, p));
        }

        private void PokerController_OnTablePlayerRoundBye()
        {
            CheckIsInitialized();

            // A random round bye is announced with a status message that has no duration.
            m_GameMessageManager.Add(
                GAMEMSG_ID_STATUS,
                Translator.Translate(TranslationId.GameMessage_ReceivedRandomByeForRound));
        }

        private void PokerController_OnTableWaitTournamentStart()
        {
            CheckIsInitialized();
            // Each wait state clears per-hand state and buttons before its status message, so no
            // stale action buttons remain during the wait.
            ResetStateForNextHand();
            m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentHandRollbackResuming));
        }

        private void PokerController_OnTableWaitRoundStart()
        {
            CheckIsInitialized();

            ResetStateForNextHand();

            m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(TranslationId.GameMessage_TournamentWaitForRoundStart));
        }

        private void PokerController_OnTableWaitBreakStart(int remainingSeconds, BreakType breakType, bool extended)
        {
            CheckIsInitialized();

            ResetStateForNextHand();

            // Waiting for a break uses the "starting" wording with a minutes string; the in-break
            // handler below uses the "started" wording.
            TranslateBreakStarting(remainingSeconds, breakType, extended);
        }

        private void PokerController_OnTableInBreak(int remainingSeconds, BreakType breakType, bool extended)
        {
            CheckIsInitialized();

            ResetStateForNextHand();

            TranslateBreakStarted(remainingSeconds, breakType, extended);
        }

        private void PokerController_OnPlayerLeave()
        {
            CheckIsInitialized();

            // A player leaving can change seats and turn order, so both button sets are rebuilt.
            DetermineActionStates();
            DeterminePreActionStates();
        }

        private void PokerController_OnTablePlayerRebuyStatus(String statusID)
        {
            CheckIsInitialized();

            // The status id is compared in lower case; only complete and refunded are handled, and
            // each is re-dispatched as a parameterless dealer chat before the rebuy flag is
            // cleared. Other ids are ignored.
            switch (statusID.ToLowerInvariant())
            {
                case "rebuycomplete":
                    PokerController_OnTableDealerChat(DealerChatType.RebuyCompleted);
                    m_Rebuying = false;
                    break;
                case "rebuyrefunded":
                    PokerController_OnTableDealerChat(DealerChatType.RebuyRefunded);
                    m_Rebuying = false;
                    break;
            }
        }

        private void PokerController_OnTablePlayerCPBalance(decimal cakePoints, int goldChips)
        {
            CheckIsInitialized();
        }

        private void PokerController_OnTableShowCards(int seatNo, CardCollection cards, bool dimCards)
        {
            CheckIsInitialized();

            // Card reveals for unknown seats are ignored; otherwise the seat's cards are replaced
            // with the shown cards.
            PokerPlayer player = GetPlayerAtSeat(seatNo);
            if (player == null)
            {
                return;
            }

            player.Cards.Set(cards, true);
        }

        private void PokerController_OnTableHandMuckedCards(List<MuckInfo> muckedCards)
        {
            CheckIsInitialized();

            // Mucks are logged only for a seated player and after a showdown of two or more. The
            // card string is trimmed and its spaces turned into commas, so "As Kd " becomes
            // "As,Kd".
            if (IsSeatAssigned && m_HowManyPlayersInShowDown >= 2)
            {
                foreach (MuckInfo muck in muckedCards)
                {
                    HandLog.Add(String.Format("{0}: mucks [{1}] ({2}) .",
                        HandLog.MaskedName(muck.Name),
                        muck.Cards.ToString().TrimEnd().Replace(' ',','),
                        muck.HandStrength));
                }
            }
        }

        private void PokerController_OnTableStartShowDown(int potNo, string potPlayerInfo)
        {
            CheckIsInitialized();

            //Reset turn state on showdown to hide action buttons(check etc)
            //if a player racershow/flashcards and leaves, Poker_OnPlayerLeave doesn't get filk. Hence add more resets here
            ResetAllTurnState();
            this.TableState.ActivePreAction = PreActions.None;
            this.TableState.ClearPreActionStates();

            m_ShowDownSeats = potPlayerInfo.Split(PLAYERINFO_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
            // ShowDown and the count are set only when more than one seat is listed; a single-seat
            // pot leaves the count from earlier in the hand unchanged.
            if (m_ShowDownSeats.Length > 1)
            {
                this.TableState.ShowDown = true;
                m_HowManyPlayersInShowDown = m_ShowDownSeats.Length;
            }
            if (IsSeatAssigned)
            {
                HandLog.Add("***SHOW DOWN***");
            }
        }

        private void PokerController_OnTableShowDown(int potNo, decimal potAmount, List<PotWinnerInfo> hiWinnerInfo, List<PotWinnerInfo> loWinnerInfo)
        {
            CheckIsInitialized();

            //Reset turn state on showdown to hide action buttons(check etc)
            //if a player racershow/flashcards and leaves, Poker_OnPlayerLeave doesn't get filk. Hence add more resets here
            ResetAllTurnState();

            m_ReceivedTableShowdown.Raise(this, new PokerTableShowdownArgs(this, potNo, potAmount, hiWinnerInfo, loWinnerInfo));
        }

        private void PokerController_OnTableStatistics(decimal handsPerHour, decimal avgPot, int viewFlopPerc, int observerCount)
        {
            CheckIsInitialized();

            // Copies the server's table statistics into the game stats, together with the table
            // currency.
            GameStats.HandsPerHour = handsPerHour;
            GameStats.Currency = Currency;
            GameStats.AveragePot = avgPot;
            GameStats.ViewFlopPercentage = viewFlopPerc;
            GameStats.ObserverCount = observerCount;
        }

        private void PokerController_OnTableTournamentStatistics(int topIndex, int bottomIndex, List<TournamentPlayerInfo> playerInfo)
        {
            CheckIsInitialized();

            // Passes the visible window of the tournament standings, with its top and bottom
            // indexes, to the statistics object.
            this.TournamentStatisics.UpdatePlayerList(topIndex, bottomIndex, playerInfo);
        }

        private void PokerController_OnTableTournamentInfo(string xml)
        {
            // An empty payload is ignored before the initialization check.
            if (String.IsNullOrEmpty(xml))
            {
                return;
            }
            CheckIsInitialized();

            try
            {
                var xmlDoc = new XmlDocument();
                // A null XmlResolver keeps XmlDocument from resolving external resources while
                // parsing.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);

                // Place 0 or an unparsable value leaves the rank text empty; place 3 is formatted
                // by FormatPlace.
                int place = ConvertUtil.ToIntInvariant(xmlDoc.DocumentElement.Attributes["Place"].InnerText, 0);
                this.TournamentStatisics.CurrentRank = place > 0 ? FormatUtil.FormatPlace(place) : String.Empty;

                this.TournamentStatisics.CurrentLevel = xmlDoc.DocumentElement.Attributes["CurrentBlindLevel"].InnerText;
                if (!String.IsNullOrEmpty(this.TournamentStatisics.CurrentLevel))
                {
                    // The level string is read as ante/big blind/small blind; "0/200/100" gives
                    // ante 0, big blind 200 and small blind 100, stored as Stake(200, 200, 0,
                    // 100). Stakes are replaced only when one of the three values is positive.
                    String[] levels = this.TournamentStatisics.CurrentLevel.Split('/');
                    decimal Ante = ConvertUtil.ToDecimalInvariant((levels.Length > 0) ? levels[0] : "0", 0);
                    decimal BB = ConvertUtil.ToDecimalInvariant((levels.Length > 1) ? levels[1] : "0", 0);
                    decimal SB = ConvertUtil.ToDecimalInvariant((levels.Length > 2) ? levels[2] : "0", 0);

                    if (Ante > 0 || BB > 0 || SB > 0)
                    {
                        Stake stake = new Stake(BB, BB, Ante, SB, this.DisplayCurrency);
                        this.TableState.CurrentStakes = stake;
                    }
                }

                this.TournamentStatisics.NextLevel = xmlDoc.DocumentElement.Attributes["NextBlindLevel"].InnerText;
                String nextTime = xmlDoc.DocumentElement.Attributes["NextBlindLevelTimeLeft"].InnerText;
                // Time-left values are seconds turned into whole minutes by integer division, so
                // 590 seconds shows as 9 minutes.
                this.TournamentStatisics.LevelsGoUpIn = String.IsNullOrEmpty(nextTime) ? String.Empty : FormatUtil.FormatMinsLeft(ConvertUtil.ToIntInvariant(nextTime, 0) / 60);
                this.TournamentStatisics.ActivePlayers = xmlDoc.DocumentElement.Attributes["ActivePlayers"].InnerText
                    + "/" + xmlDoc.DocumentElement.Attributes["TotalPlayers"].InnerText;

                String isbreak = xmlDoc.DocumentElement.Attributes["IsBreak"].InnerText;
                // While on a break, IsBreak "1" blanks the break text and the next-break time;
                // otherwise the play time left is shown as the next break.
                if (!String.IsNullOrEmpty(isbreak) && isbreak.Equals("1", StringComparison.InvariantCultureIgnoreCase))
                {//If on break display nothing in UI
                    this.TournamentStatisics.BreakText = String.Empty;
                    nextTime = String.Empty;
                }
                else
                {
                    this.TournamentStatisics.BreakText = Translator.Translate(TranslationId.TournamentInfoTab_NextBreak);
                    nextTime = xmlDoc.DocumentElement.Attributes["PlayTimeLeft"].InnerText;
                }
                this.TournamentStatisics.NextBreakIn = String.IsNullOrEmpty(nextTime) ? String.Empty : FormatUtil.FormatMinsLeft(ConvertUtil.ToIntInvariant(nextTime, 0) / 60);
            }
            catch (XmlException ex)
            {
                // Malformed XML leaves whatever statistics were already set and is not reported
                // further.
                ExceptionUtil.Swallow(ex);
            }
        }

        private void PokerController_OnTableTournamentReEnter(int tournamentID, int tableID)
        {
            CheckIsInitialized();

            // Raised from the elimination branch with the server-provided new table id.
            m_ReceivedTableTournamentReEnter.Raise(this, new PokerTableTournamentReEnterArgs(this, tournamentID, tableID));
        }

        private void PokerController_OnTableDealCards()
        {
            CheckIsInitialized();
            // Marks cards as dealt, which also changes the time-warning threshold in
            // DisplayTimeToAct.
            TableState.HandDealt = true;

            // Stats count only hands in which the local seat plays, judged by the enum ordering
            // from Playing upward; in tournaments a sitting-out seat, which is still dealt in,
            // counts too.
            if (IsTournament)
            {
                this.GameStats.IsEnabled = TableState.Me == null ? false :
                          PlayersList[TableState.MySeatNo].State >= PokerSeatState.Playing || PlayersList[TableState.MySeatNo].State == PokerSeatState.SitOut;
            }
            else
            {
                this.GameStats.IsEnabled = TableState.Me == null ? false :
                          PlayersList[TableState.MySeatNo].State >= PokerSeatState.Playing;
            }

            if (PokerController.CurrentPokerGameType == PokerGameType.Telesina)
            {
                // For Telesina, the local player's first card has its Offset flag toggled.
                foreach (PokerPlayer model in PlayersList) // hack - so the card on the table changes
                {
                    if (model.Cards.Count > 0 && model.IsMe)
                    {
                        model.Cards[0].Offset = false; // fire change notify
                        model.Cards[0].Offset = true; // fire change notify
                        break;
                    }
                }
            }
        }

        private void PokerController_OnTablePlayerChat(String playerName, String chatMsg, PlayerChatType chatType)
        {
            CheckIsInitialized();

            // Chat reaches the hand log only for seated players; listeners are raised regardless.
            if (IsSeatAssigned)
                HandLog.AddChat(chatType, playerName, chatMsg);

            m_ReceivedPlayerChat.Raise(this, new PokerPlayerChatArgs(this, playerName, chatMsg, chatType));
        }

        private void PokerController_OnTableSeatReserved(BuyinInfo buyIn)
        {
            CheckIsInitialized();

            // A reserved seat releases the pending reconnect request and refreshes the stakes and
            // buy-in. It then executes a state update immediately before notifying listeners with
            // the buy-in info.
            reconnectReqSeatPending = false;

            UpdateFromSharedSessionData();

            ExecuteGameCommand(new Poker_UpdateStateCmd());

            m_ReceivedSeatReserved.Raise(this, new PokerTableSeatReservedArgs(this, buyIn));

        }

        private void PokerController_OnTableQueryMuck(int QueryTimeoutSecs)
        {
            CheckIsInitialized();

            // With the auto-muck option set, the cards are mucked at once and no buttons are
            // shown.
            if (PokerGame.InstanceOptions.AutoMuck)
            {
                this.ActionMuckCards();
                return;
            }

            // Otherwise three buttons replace the action slots: muck, show, and always muck, the
            // last of which also turns the auto-muck option on.
            var states = new ActionStateCollection<PokerPlayerActions, ActionStateIndex>(3, PokerPlayerActions.None);
            states.Enable(ActionStateIndex.One, PokerPlayerActions.Client_Muck);
            states.Enable(ActionStateIndex.Two, PokerPlayerActions.Client_ShowCards);
            states.Enable(ActionStateIndex.Three, PokerPlayerActions.Client_AlwaysMuck);
            TableState.UpdateActionStates(states);
        }

        private void PokerController_OnTableReqSeatDenied(TableSeatErrorCode errorNo)
        {
            CheckIsInitialized();

            // Converts the denial into a SeatDenied table error for ReceivedTableError listeners.
            m_ReceivedTableError.Raise(this, new PokerTableErrorArgs(this, TableErrorCode.SeatDenied));
        }

        private void PokerController_OnTableError(TableErrorCode errNo, params String[] p)
        {
            CheckIsInitialized();

            m_ReceivedTableError.Raise(this, new PokerTableErrorArgs(this, errNo, p));
        }

        private void PokerController_OnTableHandEnd(string handid)
        {
            CheckIsInitialized();

            // An auto rebuy is tried before per-hand state is reset, and its outcome is stored for
            // the next BuyIn dealer chat.
            if (IsSeatAssigned && PokerGame.Options.EnableAutoRebuy && PokerController.EnableAutoRebuy)
            {
                m_AttemptingAutoRebuy = AttemptAutoRebuy();
            }

            DebugUtil.Assert(String.IsNullOrEmpty(m_Table.CurrentHandID) || m_Table.CurrentHandID == handid,
                             "handid for end hand is wrong");

            // Stats read the table before ResetStateForNextHand clears it, so these two calls must
            // stay in this order.
            GameStats.UpdateStat(m_Table);
            ResetStateForNextHand();

            m_Table.HandIDHistory.Add(handid);
            // Keeps the last 25 hand ids; adding the 26th drops the oldest.
            if (m_Table.HandIDHistory.Count > MAX_LAST_HAND_HISTORY)
            {
                m_Table.HandIDHistory.RemoveAt(0);
            }

            if (String.IsNullOrEmpty(m_Table.FirstHandID))
            {
                m_Table.FirstHandID = handid;
            }
            // LastHandID keeps the ended hand while CurrentHandID is cleared until the next hand
            // start.
            m_Table.LastHandID = handid;
            m_Table.CurrentHandID = String.Empty;

            HandLog.EndHand();

            m_ReceivedTableHandEnd.Raise(this, new PokerTableHandArgs(this, handid));
        }

        /// <summary>
        /// Full reset of table state followed by the per-hand reset, used when a tournament is
        /// cancelled.
        /// </summary>
        private void RestAllTableState()
        {
            TableState.Reset();
            ResetStateForNextHand();
        }

        /// <summary>
        /// Clears per-hand table flags, folded cards and turn state, drops the action-required flag
        /// and rebuilds both button sets. It iterates MAX_SEATS slots, so it requires the ten seats
        /// from Initialize.
        /// </summary>
        private void ResetStateForNextHand()
        {
            TableState.ResetForNextHand();
            for (int i = 0; i < MAX_SEATS; i++)
            {
                m_Players[i].FoldedCards.Clear(false);
            }

            ResetAllTurnState();
            SetActionRequired(false, TimeSpan.Zero);
            this.DetermineActionStates();
            this.DeterminePreActionStates();
        }

        private void ResetAllTurnState()
        {
            // Property-change notifications from the seat updates are cached between Begin and
            // End, and the finally block ends the cache even if an update throws.
            BindableObject.BeginThreadPropertyChangedCache();
            try
            {
                for (int i = 0; i < MAX_SEATS; i++)
                {
                    m_Players[i].SetTurnState(null);
                    m_Players[i].ActionRequiredTimeout.Value = TimeSpan.Zero;
                    m_Players[i].ActionRequired = false;
                }

                SetActionRequired(false, TimeSpan.Zero);

                // Passing a null player with an empty TurnState clears the table's current turn.
                m_Table.SetPlayerTurn(null, new TurnState());
            }
            finally
            {
                BindableObject.EndThreadPropertyChangedCache();
            }
        }

        private bool AttemptAutoRebuy()
        {
            // Asks BuyInHelper for rebuy details, sends a buy-in command when allowed, and returns
            // whether one was sent.
            BuyInDetails details = BuyInHelper.GetAutoRebuyDetails(this);
            if (details.AllowBuyIn)
            {
                LogChannel.Info("AutoRebuy Requested: " + details.BuyInType, null);
                ExecuteGameCommand(new Poker_BuyInCmd(details.BuyInAmount, details.BuyInType));
            }
            return details.AllowBuyIn;
        }

        private void PokerController_OnTableHandStart(string handid)
        {
            CheckIsInitialized();

            // A new hand starts from a clean per-hand state before the hand id is stored.
            ResetStateForNextHand();

            m_Table.HandStarted = true;

            if (string.IsNullOrEmpty(m_Table.FirstHandID))
            {
                m_Table.FirstHandID = handid;
            }
            m_Table.CurrentHandID = handid;

            m_HowManyPlayersInShowDown = 0;

            // When recording, the script that OnRecIMsg created at this hand start gets the hand
            // id and a title built from the zone title.
            if (m_bRecord && m_CurHandScript != null)
            {
                m_CurHandScript.ID = m_Table.CurrentHandID;
                m_CurHandScript.Title = String.Format("{0} HandID:{1}", Header.Title, m_Table.CurrentHandID);
            }

            if (IsSeatAssigned)
            {
                // Hand history is kept for tournaments, or in ring games when the local player is
                // in the hand or ready for the next one.
                HandLog.Enabled = IsTournament || IsInOrReadyForNextHand;
                HandLog.BeginHand(this, handid);
            }

            SetActionRequired(false, TimeSpan.Zero);
            this.DetermineActionStates();
            this.DeterminePreActionStates();


            // Listeners see the new hand only after the buttons are rebuilt.
            m_ReceivedTableHandStart.Raise(this, new PokerTableHandArgs(this, handid));
        }

        private void OnCurrentTurn_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ignored before initialization or while the controller is not running.
            if (!IsInitialized) return;
            if (GameController.ControllerState != GameControllerState.Running) return;

            // called to update buttons for bet(50%,1/2 pot,pot,all-in)
            if (e.PropertyName.MatchText("CurrentBetAmount"))
            {
                // Only CurrentBetAmount changes matter here; the bet button in the table's live
                // action states is recomputed by passing null.
                DetermineBetActionState(null);
            }
        }

        /// <summary>
        /// Rebuilds AvailablePreActions from the given turn, the local bet and the stack. The set
        /// stays empty when there is no local seat, after a fold, without valid cards, in a
        /// showdown or when all-in. Each limit type has its own rules, and DeterminePreActionStates
        /// later turns this set into button slots.
        /// </summary>
        private void DetermineValidPreActions(PlayerTurn turn)
        {
            PokerGameHeader header = Game.Header as PokerGameHeader;

            PokerPlayer me = GetMe();
            TableState.AvailablePreActions.Clear();

            if (me == null || m_Table.Folded || !me.Cards.IsValid)
            {
                return;
            }

            if (m_Table.ShowDown || m_Table.IsAllIn)
            {
                return;
            }

            // Fold-or-all-in ring games offer only fold-to-any-bet, plus all-in while the player
            // still has chips.
            if (Limit == PokerLimitType.Unknown && Game.Header is RingGameHeader && (Game.Header as RingGameHeader).IsFoldOrAllIn)
            {
                TableState.AvailablePreActions.Include(PreActions.FoldToAnyBet);
                if (me.Money.Amount > 0)
                    TableState.AvailablePreActions.Include(PreActions.AllIn);
            }
            else
            if (Limit == PokerLimitType.Unknown || Limit == PokerLimitType.PotLimit)
            {
                TableState.AvailablePreActions.Include(PreActions.FoldToAnyBet);

                // A matched bet allows check and check/fold. Preflop, after posting the big blind,
                // a raise is offered when the stack allows one. After the flop a bet is offered.
                // Either becomes all-in when the raise amount reaches the stack plus the current
                // bet.
                if (turn.CurrentBetAmount == me.CurrentBet.Amount)
                {
                    TableState.AvailablePreActions.Include(PreActions.Check);
                    TableState.AvailablePreActions.Include(PreActions.CheckFold);
                    if (TableState.PostedBB && !TableState.Flopped)
                    {
                        // For example, a raise amount of 60 with 50 in chips and 10 already bet
                        // gives 60 >= 60, so only all-in is offered.
                        if (turn.RaiseBetAmount >= me.Money + me.CurrentBet)
                        {
                            TableState.AvailablePreActions.Include(PreActions.BetRaiseAllIn);
                        }
                        else if ((me.CurrentBet < turn.RaiseBetAmount) && turn.RaiseBetAmount < me.Money + me.CurrentBet)
                        {
                            TableState.AvailablePreActions.Include(PreActions.Raise);
                        }
                    }
                    else if (TableState.Flopped)
                    {
                        if (turn.RaiseBetAmount >= me.Money + me.CurrentBet)
                        {
                            TableState.AvailablePreActions.Include(PreActions.BetRaiseAllIn);
                        }
                        else
                        {
                            TableState.AvailablePreActions.Include(PreActions.Bet);
                        }
                    }
                }
                else if (turn.CurrentBetAmount > me.CurrentBet.Amount)
                {
                    if (me.CurrentBet < turn.CurrentBetAmount)
                    {
                        // A call that uses the whole stack becomes call-all-in; for example, a bet
                        // level of 40 with 10 in and 20 behind gives 30 <= 40.
                        if (me.Money + me.CurrentBet <= turn.CurrentBetAmount)
                        {
                            TableState.AvailablePreActions.Include(PreActions.CallAllIn);
                        }
                        else
                        {
                            TableState.AvailablePreActions.Include(PreActions.Call);
                        }
                    }
                    // raise option
                    // if(bet amount is zero - implicit raise) or (outstanding bet amount is greater than zero and player my raise)
                    if (((turn.PreviousBetAmount - me.CurrentBet.Amount) * 2) > (turn.RaiseIncrement - turn.PreviousBetAmount))
                    { // pot-limit specific code!
                        // For example, a previous bet of 20, nothing put in and a raise increment
                        // of 30 give 40 > 10, so raise options are checked; all-in replaces raise
                        // when the raise amount reaches the stack plus the current bet.
                        if (turn.RaiseBetAmount >= me.Money + me.CurrentBet)
                        {
                            TableState.AvailablePreActions.Include(PreActions.BetRaiseAllIn);
                        }
                        else if (((me.CurrentBet < turn.CurrentBetAmount) && (me.CurrentBet < turn.RaiseBetAmount) && turn.RaiseBetAmount < me.Money + me.CurrentBet)
                                || ((me.CurrentBet.Amount == turn.CurrentBetAmount) && !m_Table.MadeActionThisRound))
                        {
                            TableState.AvailablePreActions.Include(PreActions.Raise);
                        }
                    }
                }
            }
            else if (Limit == PokerLimitType.FixedLimit)
            {
                // Fixed limit: check options when matched and not yet acted this round; fold plus
                // call or call-any when behind, or call-all-in when the bet level exceeds the
                // chips.
                if (me.CurrentBet.Amount == turn.CurrentBetAmount && !m_Table.MadeActionThisRound)
                {
                    TableState.AvailablePreActions.Include(PreActions.Check);
                    TableState.AvailablePreActions.Include(PreActions.CheckFold);
                    TableState.AvailablePreActions.Include(PreActions.CheckCallAny);
                }
                else if (me.CurrentBet < turn.CurrentBetAmount)
                {
                    TableState.AvailablePreActions.Include(PreActions.Fold);
                    if (turn.CurrentBetAmount > me.Money.Amount)
                    {
                        TableState.AvailablePreActions.Include(PreActions.CallAllIn);
                    }
                    else
                    {
                        TableState.AvailablePreActions.Include(PreActions.Call);
                        TableState.AvailablePreActions.Include(PreActions.CallAny);
                    }
                }
                // With no bet yet and no action this round, bet and bet-any are offered, or
                // bet-all-in when the raise amount exceeds the chips and fewer than three raises
                // have been made. Otherwise raise options appear when behind both the raise and
                // bet levels and fewer than three raises were made or the player has not acted.
                if ((turn.CurrentBetAmount == 0) && (!m_Table.MadeActionThisRound))
                {
                    if ((turn.RaiseBetAmount > me.Money.Amount) && (turn.RaiseCount < 3))
                    {
                        TableState.AvailablePreActions.Include(PreActions.BetRaiseAllIn);
                    }
                    else
                    {
                        TableState.AvailablePreActions.Include(PreActions.Bet);
                        TableState.AvailablePreActions.Include(PreActions.BetRaiseAny);
                    }
                }
                else if (me.CurrentBet < turn.RaiseBetAmount
                    && me.CurrentBet < turn.CurrentBetAmount)
                {
                    if (turn.RaiseCount < 3 || !m_Table.MadeActionThisRound)
                    {
                        TableState.AvailablePreActions.Include(PreActions.RaiseAny);
                        TableState.AvailablePreActions.Include(PreActions.Raise);
                    }
                }
            }
        }

        /// <summary>
        /// Publishes up to six pre-action slots from AvailablePreActions. The finally block
        /// publishes the collection on every exit, so the early returns leave all slots empty or,
        /// on the player's own turn, only fold-to-any-bet.
        /// </summary>
        private void DeterminePreActionStates()
        {
            PokerPlayer me = GetMe();
            var states = new ActionStateCollection<PreActions, PreActionStateIndex>(6, PreActions.None);
            try
            {
                if (me == null || !IsInHand || TableState.Folded || TableState.IsAllIn || TableState.ShowDown || !me.Cards.IsValid)
                {
                    return;
                }

                // Fold-to-any-bet needs a seat state past WaitBB.
                if (me.State > PokerSeatState.WaitBB)
                {
                    states.Enable(PreActionStateIndex.One, PreActions.FoldToAnyBet);
                }

                // During the player's own turn the regular action buttons apply, so only
                // fold-to-any-bet stays in the pre-action slots.
                if (IsMyTurn)
                {
                    return;
                }

                if (Limit == PokerLimitType.Unknown && Game.Header is RingGameHeader && (Game.Header as RingGameHeader).IsFoldOrAllIn)
                {
                    if (TableState.AvailablePreActions.Contains(PreActions.AllIn)
                    || TableState.AvailablePreActions.Contains(PreActions.CallAllIn))
                    {
                        states.Enable(PreActionStateIndex.Three, PreActions.AllIn, new Money(DisplayCurrency, me.Money.Amount));
                    }
                }
                else if (Limit == PokerLimitType.Unknown || Limit == PokerLimitType.PotLimit) //checkcall/check
                {
                    if (TableState.AvailablePreActions.Contains(PreActions.Check))
                    {
                        states.Enable(PreActionStateIndex.Two, PreActions.Check);
                        if (TableState.AvailablePreActions.Contains(PreActions.CheckFold))
                        {
                            states.Enable(PreActionStateIndex.Five, PreActions.CheckFold);
                        }
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.CallAllIn))
                    {
                        states.Enable(PreActionStateIndex.Two, PreActions.CallAllIn, new Money(DisplayCurrency, me.Money.Amount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.Call))
                    {
                        // The call slot shows the amount still owed: a bet level of 40 with 10
                        // already in shows 30.
                        states.Enable(PreActionStateIndex.Two, PreActions.Call, new Money(DisplayCurrency, CurrentBet - me.CurrentBet));
                    }

                    // bet/raise
                    if (TableState.AvailablePreActions.Contains(PreActions.BetRaiseAllIn) && !TableState.AvailablePreActions.Contains(PreActions.CallAllIn))
                    {
                        states.Enable(PreActionStateIndex.Three, PreActions.BetRaiseAllIn, new Money(DisplayCurrency, me.Money.Amount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.Bet))
                    {
                        states.Enable(PreActionStateIndex.Three, PreActions.Bet, new Money(DisplayCurrency, RaiseBetAmount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.Raise))
                    {
                        // An armed raise is disarmed when the raise amount changed since it was
                        // armed; armed at 40, a new raise amount of 80 clears it.
                        if (TableState.ActivePreAction == PreActions.Raise && RaiseBetAmount != TableState.PreActionBetAmount)
                            TableState.ActivePreAction = PreActions.None;

                        states.Enable(PreActionStateIndex.Three, PreActions.Raise, new Money(DisplayCurrency, RaiseBetAmount));
                    }
                }
                else if (Limit == PokerLimitType.FixedLimit)
                {
                    if (TableState.AvailablePreActions.Contains(PreActions.Fold))
                    {
                        // Once a bet appears, an armed check/fold becomes a plain fold, since
                        // checking is no longer possible.
                        if (TableState.ActivePreAction == PreActions.CheckFold)
                            TableState.ActivePreAction = PreActions.Fold;

                        states.Enable(PreActionStateIndex.Four, PreActions.Fold);
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.CheckFold))
                    {
                        states.Enable(PreActionStateIndex.Four, PreActions.CheckFold);
                    }

                    if (TableState.AvailablePreActions.Contains(PreActions.Check))
                    {
                        states.Enable(PreActionStateIndex.Five, PreActions.Check);
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.CallAllIn))
                    {
                        states.Enable(PreActionStateIndex.Five, PreActions.CallAllIn, new Money(DisplayCurrency, me.Money.Amount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.Call))
                    {
                        // An armed call is dropped when the amount owed differs from the amount
                        // that was armed.
                        if (TableState.ActivePreAction == PreActions.Call
                                && ((CurrentBet - me.CurrentBet) != TableState.PreActionCallAmount))
                            TableState.ActivePreAction = PreActions.None;
                        states.Enable(PreActionStateIndex.Five, PreActions.Call, new Money(DisplayCurrency, CurrentBet - me.CurrentBet));
                    }
                    // bet/raise
                    if (TableState.AvailablePreActions.Contains(PreActions.Bet))
                    {
                        if (TableState.ActivePreAction == PreActions.Bet && RaiseBetAmount != TableState.PreActionBetAmount)
                            TableState.ActivePreAction = PreActions.None;

                        states.Enable(PreActionStateIndex.Six, PreActions.Bet, new Money(DisplayCurrency, RaiseBetAmount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.BetRaiseAllIn))
                    {
                        states.Enable(PreActionStateIndex.Six, PreActions.BetRaiseAllIn, new Money(DisplayCurrency, RaiseBetAmount));
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.Raise))
                    {
                        if (TableState.ActivePreAction == PreActions.Raise && RaiseBetAmount != TableState.PreActionBetAmount)
                            TableState.ActivePreAction = PreActions.None;

                        states.Enable(PreActionStateIndex.Six, PreActions.Raise, new Money(DisplayCurrency, RaiseBetAmount));
                    }
                    if (TableState.AvailablePreActions.Contains(PreActions.RaiseAny))
                    {
                        // An armed bet-or-raise-any carries over as raise-any, and in the same way
                        // check-or-call-any becomes call-any once only calling remains.
                        if (TableState.ActivePreAction == PreActions.BetRaiseAny)
                            TableState.ActivePreAction = PreActions.RaiseAny;

                        states.Enable(PreActionStateIndex.Three, PreActions.RaiseAny);
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.BetRaiseAny))
                    {
                        states.Enable(PreActionStateIndex.Three, PreActions.BetRaiseAny);
                    }

                    if (TableState.AvailablePreActions.Contains(PreActions.CallAny))
                    {
                        if (TableState.ActivePreAction == PreActions.CheckCallAny)
                            TableState.ActivePreAction = PreActions.CallAny;

                        states.Enable(PreActionStateIndex.Two, PreActions.CallAny);
                    }
                    else if (TableState.AvailablePreActions.Contains(PreActions.CheckCallAny))
                    {
                        states.Enable(PreActionStateIndex.Two, PreActions.CheckCallAny);
                    }
                }
            }
            finally
            {
                this.TableState.UpdatePreActionStates(states);
            }
        }

        /// <summary>
        /// Rebuilds the three main action slots, validating through ValidatePlayerAction. The
        /// finally block publishes the collection on every return path. Observers, sitting-out
        /// players, WaitBB players, the acting player and the other seated players each get their
        /// own buttons.
        /// </summary>
        private void DetermineActionStates()
        {
            var states = new ActionStateCollection<PokerPlayerActions, ActionStateIndex>(3, PokerPlayerActions.None);
            states.ValidateProc = ValidatePlayerAction;
            try
            {
                PokerPlayer me = GetMe();

                if (me == null)
                {
                    if (!IsTournament)
                    {
                        // A non-tournament observer with a position below 1 is offered the wait
                        // list only when no empty seat exists; a listed observer gets the
                        // leave-wait-list button.
                        if (TableState.WaitListPosition < 1)
                        {
                            if (FindEmptySeat() == null)
                            {
                                states.Enable(ActionStateIndex.Two, PokerPlayerActions.Client_JoinWaitList);
                            }
                        }
                        else
                        {
                            states.Enable(ActionStateIndex.Two, PokerPlayerActions.Client_UnJoinWaitList);
                        }
                    }
                    return;
                }

                // A sitting-out player gets no other buttons. SitIn is withheld in a cancelled or
                // completed tournament.
                if (me.State == PokerSeatState.SitOut)
                {
                    DebugUtil.AssertNotNull(me);
                    //auto-SitIn if auto-topup is turned on and Player does not click on SitOut button
                    if ((!me.Money.IsZero) && ((m_UserClickedSitOut == true) || (m_AttemptingAutoRebuy == false)))
                    {
                        if (IsTournament && (Game.Header as TournamentHeader).IsCancelledOrComplete)
                            return;
                        states.Enable(ActionStateIndex.Two, PokerPlayerActions.SitIn);
                    }
                    return;
                }
                else if (me.State == PokerSeatState.WaitBB)
                {
                    // A player waiting for the big blind gets only the play-now button, which sits
                    // them in at once.
                    states.Enable(ActionStateIndex.Two, PokerPlayerActions.Client_PlayNow);
                    return;
                }

                // The acting player's slots are filled only until an action is sent this turn,
                // after which MadeActionThisTurn hides them.
                if (me.IsMyTurn && !TableState.MadeActionThisTurn)
                {
                    // check postable-options
                    if (!states.EnableAndValidate(ActionStateIndex.One, PokerPlayerActions.Fold))
                        if (IsValidAction(PokerPlayerActions.SitOut))
                            states.EnableAndValidate(ActionStateIndex.One, PokerPlayerActions.SitOut);

                    // For a Telesina bring-in, slot one posts the current bet and slot three bets
                    // the raise amount (no-limit) or the maximum; the BringInAndBetAction flag is
                    // set and the normal buttons are skipped.
                    if (IsValidAction(PokerPlayerActions.BringIn) && PokerController.CurrentPokerGameType == PokerGameType.Telesina)
                    {
                        int numPlayers = 0;

                        foreach (PokerPlayer player in PlayersList)
                        {
                            if (IsTournament || player.State == PokerSeatState.Sat || player.State == PokerSeatState.Playing)
                                numPlayers = numPlayers + 1;
                        }

                        states.Enable(ActionStateIndex.One, PokerPlayerActions.BringIn, new Money(DisplayCurrency, FixupForPlayMoney(CurrentTurn.CurrentBetAmount)), true);
                        if (IsValidAction(PokerPlayerActions.Bet))
                        {
                            decimal val = 0.1M;
                            if (Limit == PokerLimitType.Unknown)
                                val = CurrentTurn.RaiseBetAmount;
                            else
                                val = CurrentTurn.MaximumBetAmount;
                            states.Enable(ActionStateIndex.Three, PokerPlayerActions.Bet, new Money(DisplayCurrency, FixupForPlayMoney(val)), true);
                        }

                        TableState.BringInAndBetAction = true;
                        return;
                    }

                    // Blind posts use the raise amount capped by the maximum, and the call amount
                    // is the bet level minus what the player has put in.
                    decimal amount = Math.Min(MaximumBet, RaiseBetAmount);
                    decimal callAmt = CurrentBet - me.CurrentBet;
                    bool cont = false;

                    // Slot two holds check, else call, else a blind post. When wait-BB is enabled
                    // there, the post moves to slot one; the first blind not yet posted, in the
                    // order small, big, dead, takes the slot.
                    cont = states.EnableAndValidate(ActionStateIndex.Two, PokerPlayerActions.Check);
                    if (!cont) cont = states.Enable(ActionStateIndex.Two, PokerPlayerActions.Call, new Money(DisplayCurrency, callAmt), true);
                    if (!cont)
                    {
                        ActionStateIndex stateIndex = (TableState.WaitingBB == false && states.EnableAndValidate(ActionStateIndex.Two, PokerPlayerActions.WaitBB)) ? ActionStateIndex.Two : ActionStateIndex.One;

                        if (!(TableState.PostedSB == true) && states.Enable(stateIndex, PokerPlayerActions.PostSB, new Money(DisplayCurrency, amount), true))
                        {
                        }
                        else if (!(TableState.PostedBB == true) && states.Enable(stateIndex, PokerPlayerActions.PostBB, new Money(DisplayCurrency, amount), true))
                        {
                        }
                        else if (!(TableState.PostedDB == true) && states.Enable(stateIndex, PokerPlayerActions.PostDB, new Money(DisplayCurrency, amount), true))
                        {
                        }
                    }

                    // Slot three gets the bet, raise or all-in button by priority.
                    DetermineBetActionState(states);
                }
                else
                {
                    // Outside their turn, a player in a rebuy wait gets cancel-rebuy in slot one
                    // and rebuy in slot three, subject to validation.
                    if (TableState.WaitForRebuy)
                    {
                        states.EnableAndValidate(ActionStateIndex.One, PokerPlayerActions.Client_CancelRebuy);
                        states.EnableAndValidate(ActionStateIndex.Three, PokerPlayerActions.Client_Rebuy);
                    }                
                }
            }
            finally
            {
                this.TableState.UpdateActionStates(states);
            }
        }

        private decimal FixupForPlayMoney(decimal amount)
        {
            // Tournament amounts are floored to whole chips, so 123.9 becomes 123; ring amounts
            // pass unchanged.
            if (!IsFractionalBetAllowed)
            {
                amount = Math.Floor(amount);
            }

            return amount;
        }

        /// <summary>
        /// Puts the first action that can be enabled, in priority order, into slot three and
        /// reports whether one was enabled. With null it edits the table's live action states.
        /// Nothing changes when it is not the local turn or an action was already sent.
        /// </summary>
        private bool DetermineBetActionState(ActionStateCollection<PokerPlayerActions, ActionStateIndex> actions)
        {
            if (actions == null)
            {
                actions = TableState.ActionStates;
            }

            if (!IsMyTurn || TableState.MadeActionThisTurn)
            {
                return false;
            }

            // Fold-or-all-in ring games offer all-in for the maximum minus what is already in; a
            // maximum of 500 with 100 in gives 400.
            if (Limit == PokerLimitType.Unknown && Game.Header is RingGameHeader && (Game.Header as RingGameHeader).IsFoldOrAllIn)
            {
                if (actions.Enable(ActionStateIndex.Three, PokerPlayerActions.AllIn, new Money(DisplayCurrency, FixupForPlayMoney(CurrentTurn.MaximumBetAmount - CurrentTurn.PreviousBetAmount)), true))
                {
                    return true;
                }
            }

            // When the bet level already equals the stack limit, only the combined
            // bet-or-raise-all-in remains.
            if (CurrentTurn.CurrentBetAmount == CurrentTurn.MaximumBetAmount)
            {
                if (actions.Enable(ActionStateIndex.Three, PokerPlayerActions.Client_BetOrRaiseAllIn, new Money(DisplayCurrency, CurrentTurn.MaximumBetAmount - CurrentTurn.PreviousBetAmount), true))
                {
                    return true;
                }
            }

            // Bet and raise amounts are raised to at least the current bet level before flooring,
            // so a minimum of 20 with a bet level of 30 gives 30.
            if (actions.Enable(ActionStateIndex.Three, PokerPlayerActions.Bet, new Money(DisplayCurrency, FixupForPlayMoney(Math.Max(CurrentTurn.MinimumBetAmount, CurrentTurn.CurrentBetAmount))), true))
            {
                return true;
            }
            if (actions.Enable(ActionStateIndex.Three, PokerPlayerActions.Raise, new Money(DisplayCurrency, FixupForPlayMoney(Math.Max(CurrentTurn.RaiseBetAmount, CurrentTurn.CurrentBetAmount))), true))
            {
                return true;
            }

            if (actions.Enable(ActionStateIndex.Three, PokerPlayerActions.AllIn, new Money (DisplayCurrency, FixupForPlayMoney(CurrentTurn.MaximumBetAmount - CurrentTurn.PreviousBetAmount)), true))
            { return true;}

            return false;
        }

        /// <summary>
        /// Handles a turn change. Change notifications are held until the finally block. The turn,
        /// call amount and slider step are stored, and pre-actions are refreshed. On the local
        /// turn, automatic posts or the armed pre-action run, and the timer starts only if no
        /// action was sent.
        /// </summary>
        private void PokerController_OnTablePlayerTurn(int seatNo, bool MyTurn, TurnState info)
        {
            m_Table.EnableChangeNotifies(false, true);

            try
            {
                PokerPlayer player = GetPlayerAtSeat(seatNo);
                m_Table.MadeActionThisTurn = false;
                m_Table.SetPlayerTurn(player, info);
                this.TableState.BringInAndBetAction = false;

                TableState.PreviousAmount = player.CurrentBet.Amount;
                // Call amount is the bet level minus this seat's bet; for example, 40 minus 10
                // gives 30.
                TableState.CallAmount = info.CurrentBetAmount - TableState.PreviousAmount;
                // Slider step: the high stake for fixed limit, the big blind for other ring games,
                // the ante for Telesina, and the server's raise increment in tournaments.
                if (!IsTournament)
                {
                    if (PokerController.CurrentPokerGameType != PokerGameType.Telesina)
                    {
                        if (Limit == PokerLimitType.FixedLimit)
                            TableState.BetSliderIncrement = TableState.CurrentStakes.High;
                        else
                            TableState.BetSliderIncrement = BigBlind;
                    }
                    else
                        TableState.BetSliderIncrement = TableState.CurrentStakes.Ante;
                }
                else
                {
                    TableState.BetSliderIncrement = info.RaiseIncrement;
                }

                // It is important that this assignment is before any branching because we need to provide the ability to close a zone if needed.
                for (int i = 0; i < PlayerCount; i++)
                {
                    m_Players[i].SetTurnState(m_Table.CurrentTurn);
                }

                if (IsSeatAssigned && !MyTurn)
                {
                    // An armed call or check is disarmed when the bet level rose since the last
                    // turn seen; armed to check at 0, a bet of 20 clears it.
                    if (TableState.ActivePreAction == PreActions.Call
                        || TableState.ActivePreAction == PreActions.Check)
                    {
                        if (info.CurrentBetAmount > TableState.LastActionAmount)
                            TableState.ActivePreAction = PreActions.None;
                    }

                    TableState.LastActionAmount = info.CurrentBetAmount;
                    TableState.LastRaiseAmount = info.RaiseBetAmount;

                    DetermineValidPreActions(CurrentTurn);
                    SetActionRequired(false, TimeSpan.Zero);
                }

                //DeterminePreActionStates must be called because validation for those needs to occur.
                DeterminePreActionStates();

                // Player/Bot processes information in turn state
                if (MyTurn)
                {
                    // A zero timeout with bring-in valid means the server expects an immediate
                    // bring-in, so it is sent without waiting.
                    if ((info.Timeout == 0) && (IsValidAction(PokerPlayerActions.BringIn)))
                    {//if Server asks us to BringIn don't wait for Action
                        DoAction(PokerPlayerActions.BringIn, info.CurrentBetAmount);
                        return;
                    }

                    PokerPlayer me = GetMe();

                    // The sit-out-at-next-big-blind option fires when a big blind post is due. It
                    // turns into sit-out-next-hand, disables auto-post and sits out.
                    if (!IsTournament && PokerGame.InstanceOptions.SitOutOnNextBigBlind && IsValidAction(PokerPlayerActions.PostBB))
                    {
                        PokerGame.InstanceOptions.SitOutOnNextHand = true;
                        PokerGame.InstanceOptions.SitOutOnNextBigBlind = false;
                        PokerGame.InstanceOptions.AutoPostBlinds = false;
                        ActionSitOut();
                        return;
                    }

                    if (IsValidAction(PokerPlayerActions.WaitBB) && PokerGame.InstanceOptions.AlwaysWaitBBFirstTime)
                    {
                        PokerGame.InstanceOptions.AlwaysWaitBBFirstTime = false;
                        ActionWaitBB();
                        return;
                    }

                    // Tournaments and players with auto-post post the first due of small blind,
                    // big blind, dead blind or ante and end the turn handling there.
                    if (IsTournament || PokerGame.InstanceOptions.AutoPostBlinds)
                    {
                        if (IsValidAction(PokerPlayerActions.PostSB))
                        {
                            ActionPostSB();
                            return;
                        }
                        if (IsValidAction(PokerPlayerActions.PostBB))
                        {
                            ActionPostBB();
                            return;
                        }
                        if (IsValidAction(PokerPlayerActions.PostDB))
                        {
                            ActionPostDB();
                            return;
                        }
                        if (IsValidAction(PokerPlayerActions.PostAnte))
                        {
                            ActionPostAnte();
                            return;
                        }
                    }

                    DebugUtil.Assert(!m_Table.MadeActionThisTurn, "unexpected action already made this turn");

                    // The armed pre-action is consumed here; only fold-to-any-bet stays armed for
                    // later turns. It runs only if the matching action is still valid.
                    PreActions preAction = TableState.ActivePreAction;
                    if (preAction != PreActions.FoldToAnyBet)
                        TableState.ActivePreAction = PreActions.None;

                    switch (preAction)
                    {
                        case PreActions.Fold:
                            if (IsValidAction(PokerPlayerActions.Fold))
                            {
                                ActionFold();
                            }
                            break;
                        case PreActions.Check:
                            if (IsValidAction(PokerPlayerActions.Check))
                            {
                                ActionCheck();
                            }
                            break;
                        case PreActions.CheckCallAny:
                            if (IsValidAction(PokerPlayerActions.Check))
                            {
                                ActionCheck();
                            }
                            else if (IsValidAction(PokerPlayerActions.Call))
                            {
                                ActionCall();
                            }
                            break;
                        case PreActions.CallAllIn:
                            if (IsValidAction(PokerPlayerActions.AllIn))
                            {
                                ActionAllIn();
                            }
                            break;
                        case PreActions.FoldToAnyBet:
                            //you should never be folded to preAction - but we are trusting server code 
                            if (IsValidAction(PokerPlayerActions.Check))
                            {
                                ActionCheck();
                            }
                            else if (IsValidAction(PokerPlayerActions.Fold))
                            {
                                ActionFold();
                            }
                            break;
                        case PreActions.CheckFold:
                            if (IsValidAction(PokerPlayerActions.Check))
                            {
                                ActionCheck();
                            }
                            else if (IsValidAction(PokerPlayerActions.Fold))
                            {
                                ActionFold();
                            }
                            break;
                        // A plain call runs only when the amount owed equals the amount armed;
                        // call-any ignores the amount.
                        case PreActions.Call:
                            if (IsValidAction(PokerPlayerActions.Call))
                            {
                                if ((CurrentTurn.CurrentBetAmount - me.CurrentBet.Amount) == TableState.PreActionCallAmount)
                                {
                                    ActionCall();
                                }
                            }
                            break;
                        case PreActions.CallAny:
                            if (IsValidAction(PokerPlayerActions.Call))
                            {
                                ActionCall();
                            }
                            break;
                        case PreActions.Bet:
                            // Armed bets and raises run only when the raise amount still equals
                            // the armed amount.
                            if (IsValidAction(PokerPlayerActions.Bet) && TableState.CurrentTurn.RaiseBetAmount == TableState.PreActionBetAmount)
                            {
                                ActionBet(m_Table.CurrentTurn.RaiseBetAmount);
                            }
                            break;
                        case PreActions.BetRaiseAllIn:
                            if (IsValidAction(PokerPlayerActions.AllIn))
                            {
                                ActionAllIn();
                            }
                            break;
                        case PreActions.Raise:
                            if (IsValidAction(PokerPlayerActions.Raise) && TableState.CurrentTurn.RaiseBetAmount == TableState.PreActionBetAmount)
                            {
                                ActionRaise(m_Table.CurrentTurn.RaiseBetAmount);
                            }
                            break;
                        case PreActions.BetRaiseAny:
                            if (IsValidAction(PokerPlayerActions.Raise))
                            {
                                ActionRaise(m_Table.CurrentTurn.RaiseBetAmount);
                            }
                            else if (IsValidAction(PokerPlayerActions.Bet))
                            {
                                ActionBet(m_Table.CurrentTurn.RaiseBetAmount);
                            }
                            break;
                        case PreActions.RaiseAny:
                            if (IsValidAction(PokerPlayerActions.Raise))
                            {
                                ActionRaise(m_Table.CurrentTurn.RaiseBetAmount);
                            }
                            break;
                        case PreActions.AllIn:
                            if (IsValidAction(PokerPlayerActions.AllIn))
                            {
                                ActionAllIn();
                            }
                            break;
                    }

                    // When nothing was sent and the server gave a timeout, the countdown (with
                    // extra time) starts and the turn sound plays.
                    if (!m_Table.MadeActionThisTurn && info.Timeout > 0)
                    {
                        SetActionRequired(
                            true,
                            TimeSpan.FromSeconds(info.Timeout),
                            TimeSpan.FromSeconds(info.ExtraTimeout));

                        PlaySound(SoundConstants.turnSound, SoundLevel.Alert);
                    }
                }
                
                //preactions need to be checked for validity
                DeterminePreActionStates();
                DetermineActionStates();
            }
            finally
            {
                m_Table.EnableChangeNotifies(true, false);
            }
        }

        /// <summary>
        /// Called from Update. It fires once when the countdown, measured without extra time,
        /// crosses a threshold: 5 s for turbo tables or before cards are dealt, otherwise the value
        /// of MAX_SEATS, 10 s. For example, with 30 s extra, 41 s last and 40 s now give 11 &gt; 10
        /// and 10 &lt;= 10.
        /// </summary>
        private void DisplayTimeToAct()
        {
            PokerPlayer player = m_Table.CurrentTurnPlayer;
            PlayerTurn turn = m_Table.CurrentTurn;

            if (player == null || turn == null || !player.ActionRequired)
            {
                return;
            }

            int displayFromSecs = (IsTournament ? ((Game.Header as TournamentHeader).IsTurbo) : ((Game.Header as RingGameHeader).IsTurbo)) || !m_Table.HandDealt
                                    ? 5
                                    : MAX_SEATS;

            if (player.ActionRequiredTimeout.LastRemainingSeconds - turn.ExtraTimeout > displayFromSecs
                && player.ActionRequiredTimeout.RemainingSeconds - turn.ExtraTimeout <= displayFromSecs)
            {
                // While main time remains and extra time exists, the warning mentions the time
                // left before extra time. Otherwise, for the local player, the base countdown is
                // reset to the remaining time without extra time.
                if (player.ActionRequiredTimeout.RemainingSeconds > turn.ExtraTimeout && turn.ExtraTimeout > 0)
                {
                    if (player.IsMe)
                    {
                        PlaySound(SoundConstants.timeWarningSound, SoundLevel.Alert);
                    }
                    // The warning is sent through the dealer-chat handler as ClientGenerated, so
                    // it reaches ReceivedDealerChat listeners and, for seated players, the hand
                    // log.
                    PokerController_OnTableDealerChat(
                        DealerChatType.ClientGenerated,
                        String.Format(Translations.GameMessage_SecondsLeftToActBeforeExtraTime, player.PlayerName, player.ActionRequiredTimeout.RemainingSeconds));
                }
                else
                {
                    if (player.IsMe)
                    {
                        PlaySound(SoundConstants.timeWarningSound, SoundLevel.Alert);
                        base.SetActionRequired(player.ActionRequired, player.ActionRequiredTimeout.Remaining, TimeSpan.Zero);
                    }

                    PokerController_OnTableDealerChat(
                        DealerChatType.ClientGenerated,
                        String.Format(Translations.GameMessage_SecondsLeftToAct, player.PlayerName, player.ActionRequiredTimeout.RemainingSeconds));
                }
            }
        }

        /// <summary>
        /// Total pot is the main pot plus side pots plus each seat's current bet, floored at 0; for
        /// example, 100 + 50 + 20 + 20 gives 190.
        /// </summary>
        private void RefreshTotalPot()
        {
            decimal totalPot = m_Table.MainPot.Amount;
            int size;

            for (int i = 0; i < m_Table.SidePots.Count; i++)
            {
                totalPot += m_Table.SidePots[i].Amount;
            }

            size = PlayerCount;
            for (int i = 0; i < size; i++)
            {
                PokerPlayer player = PlayersList[i];
                if (player == null) continue;
                totalPot += player.CurrentBet.Amount;
            }

            TableState.UpdateTotalPot(Math.Max(0, totalPot));
        }

        /// <summary>
        /// Applies a full table snapshot, recomputes the pot and the seat flag, and rebuilds both
        /// button sets.
        /// </summary>
        private void PokerController_OnTableState(TableState state)
        {
            // Initialize all player seats
            // clear the board
            m_Table.SetState(state);
            RefreshTotalPot();
            m_Table.IsSeatAssigned = IsSeatAssigned;

            // A state with no dealer action writes the dealer line and each seat's state to the
            // hand log, and clears the cards of all ten seats.
            if (String.IsNullOrEmpty(state.DealerAction))
            {
                HandLog.AddDealerLine(TableState.DealerButton);

                for (int i = 0; i < MAX_SEATS; i++)
                {
                    PokerPlayer player = GetPlayerAtSeat(i);
                    player.Cards.Clear(false);
                    if (IsSeatAssigned)
                    {
                        HandLog.AddSeatState(player, TableState.DealerButton, IsTournament);
                    }
                }
            }

            DetermineActionStates();
            DeterminePreActionStates();
        }

        private void PokerController_OnTableSeatStateBegin()
        {
            // Starts caching property-change notifications for a batch of seat updates; the
            // completed handler ends the cache and raises ReceivedTableSeatState.
            BindableObject.BeginThreadPropertyChangedCache();
        }

        /// <summary>
        /// Applies one seat's state and keeps the opponent list, total pot and seat flag current.
        /// In tournaments it updates the header's seated flag; in ring games it may request back
        /// the seat that carries the last used nickname.
        /// </summary>
        private void PokerController_OnTableSeatState(PlayerState state)
        {
            // Initialize specific player seat
            PokerPlayer player = GetPlayerAtSeat(state.SeatNo);

            if (player != null)
            {
                // A deal line is logged when the local player's valid cards differ from those held
                // before the update, with spaces turned into commas.
                if (player.IsMe && state.Cards.IsValid && player.Cards.AsString != state.Cards.AsString)
                {
                    HandLog.Add(String.Format("Dealt to {0} [{1}]",
                        player.PlayerName,
                        state.Cards.ToString().Replace(' ',',')));
                }
                player.SetState(state);
                // Opponent list changes are wrapped in BeginUpdate/EndUpdate so that listeners see
                // one batch.
                m_OpponentPlayersList.BeginUpdate();
                if (player.IsOpponent)
                {
                    if (!m_OpponentPlayersList.Contains(player))
                    {
                        m_OpponentPlayersList.Add(player);
                    }
                }
                else
                {
                    m_OpponentPlayersList.Remove(player);
                }
                m_OpponentPlayersList.EndUpdate();
            }
            RefreshTotalPot();

            m_Table.IsSeatAssigned = IsSeatAssigned;

            if (IsTournament)
            {
                if (IsSeatAssigned)
                {
                    (Header.GameHeader as TournamentHeader).IsUserSeated = (m_Table.Me.State == PokerSeatState.SitOut) ? false : true;
                }
            }
            else if (IsSeatAssigned == false && reconnectReqSeatPending == false)
            {
                // A seat showing the last used nickname while this client holds no seat triggers
                // one seat request, if logged in to the lobby; the pending flag blocks repeats
                // until connect or reservation clears it.
                if (PokerGame.Options.User.LastUserNickName.MatchText(state.PlayerName))
                {
                    if (ServiceLocator.Get<GameLobby>().IsLoggedIn)
                    {
                        reconnectReqSeatPending = true;
                        ExecuteGameCommand(new Poker_RequestSeatCmd(state.SeatNo));
                    }
                }
            }

            DetermineActionStates();
            DeterminePreActionStates();
        }

        private void PokerController_OnTableSeatStateCompleted()
        {
            BindableObject.EndThreadPropertyChangedCache();
            m_ReceivedTableSeatState.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Records raw messages when recording is on. A TableHandStart message ends the previous
        /// script, keeps it as the last hand and starts a new one. Each message is then stored with
        /// its elapsed milliseconds and a phase label.
        /// </summary>
        private void PokerController_OnRecIMsg(IMsg recMsg)
        {
            IMsgReadable readableMsg = recMsg as IMsgReadable;

            if (m_bRecord)
            {
                if (readableMsg.MsgID == PokerMsg.TableHandStart)
                {
                    m_LastHandScript = m_CurHandScript;
                    m_CurHandScript = new ReplayScript(this.Header);
                    m_HandClock = DateTime.Now;

                    if (m_LastHandScript != null)
                    {
                        m_LastHandScript.End();
                    }
                }

                if (m_CurHandScript != null)
                {
                    uint elapsedMS = (uint)((DateTime.Now - m_HandClock).TotalMilliseconds);
                    String phase = String.Empty;
                    if (readableMsg.MsgID == PokerMsg.TableDealerChat)
                    {
                        // Street markers label the phase (Flop, Turn, River, the Stud streets or
                        // Vela); other messages get an empty phase.
                        DealerChatType dealerChatType = readableMsg[0].ToEnum<DealerChatType>(DealerChatType.Resume);
                        if (dealerChatType == DealerChatType.Flop)
                        {
                            phase = "Flop";
                        }
                        if (dealerChatType == DealerChatType.Turn)
                        {
                            phase = "Turn";
                        }
                        if (dealerChatType == DealerChatType.River)
                        {
                            phase = "River";
                        }
                        if (dealerChatType == DealerChatType.ThirdStreet)
                        {
                            phase = "ThirdStreet";
                        }
                        if (dealerChatType == DealerChatType.FourthStreet)
                        {
                            phase = "FourthStreet";
                        }
                        if (dealerChatType == DealerChatType.FifthStreet)
                        {
                            phase = "FifthStreet";
                        }
                        if (dealerChatType == DealerChatType.Vela)
                        {
                            phase = "Vela";
                        }
                    }

                    m_CurHandScript.Add(new ReplayAction(phase, elapsedMS, (int)readableMsg.MsgID, readableMsg.CopyParams(0, readableMsg.ParamCount)));
                }
            }
        }

        /// <summary>
        /// The Action methods are thin wrappers; amounts are 0 except for bet and raise, and
        /// DoAction validates each call.
        /// </summary>
        public void ActionMuckCards()
        {
            DoAction(PokerPlayerActions.Client_Muck, 0);
        }

        public void ActionShowCards()
        {
            DoAction(PokerPlayerActions.Client_ShowCards, 0);
        }

        public void ActionCheck()
        {
            DoAction(PokerPlayerActions.Check, 0);
        }

        public void ActionFold()
        {
            DoAction(PokerPlayerActions.Fold, 0);
        }

        public void ActionCall()
        {
            DoAction(PokerPlayerActions.Call, 0);
        }

        public void ActionAllIn()
        {
            DoAction(PokerPlayerActions.AllIn, 0);
        }

        public void ActionWaitBB()
        {
            DoAction(PokerPlayerActions.WaitBB, 0);
        }

        public void ActionPostSB()
        {
            DoAction(PokerPlayerActions.PostSB, 0);
        }

        public void ActionPostBB()
        {
            DoAction(PokerPlayerActions.PostBB, 0);
        }

        public void ActionPostDB()
        {
            DoAction(PokerPlayerActions.PostDB, 0);
        }

        public void ActionPostAnte()
        {
            DoAction(PokerPlayerActions.PostAnte, 0);
        }

        public void ActionBringIn()
        {
            DoAction(PokerPlayerActions.BringIn, 0);
        }

        public void ActionSitOut()
        {
            DoAction(PokerPlayerActions.SitOut, 0);
        }

        public void ActionSitIn()
        {
            DoAction(PokerPlayerActions.SitIn, 0);
        }

        public void ActionBet(decimal amount)
        {
            DoAction(PokerPlayerActions.Bet, amount);
        }

        public void ActionRaise(decimal amount)
        {
            DoAction(PokerPlayerActions.Raise, amount);
        }

        public void RequestSeat(int seatNo)
        {
            // Queued rather than executed, so it is sent with other queued commands.
            this.QueueGameCommand(new Poker_RequestSeatCmd(seatNo));
        }

        /// <summary>
        /// Requests the first empty seat; does nothing when the table is full.
        /// </summary>
        public void RequestSeat()
        {
            // Takes the lowest-numbered empty seat.
            PokerPlayer seat = FindEmptySeat();
            if (seat != null)
                RequestSeat(seat.SeatNo);
        }

        public void LeaveTable()
        {
            ServiceLocator.Get<IMetricsManager>().Report("LeaveTable_Button");
            // Sets the flag before sending so that OnClosing does not send a second leave command.
            m_bLeaveTableCommandSent = true;
            this.ExecuteGameCommand(new Poker_LeaveTableCmd());
        }

        public void DoAction(PokerPlayerActions action, decimal amount)
        {
            this.DoAction(action, amount, MousePosition.Empty);
        }

        public void DoAction(PokerPlayerActions action, decimal amount, MousePosition mousePosition)
        {
            this.DoAction(action, amount, mousePosition, null);
        }

        /// <summary>
        /// Rejects actions that fail ValidatePlayerAction, then sends the matching command.
        /// doCompleted (default true) marks both round and turn as acted. Sit-in, sit-out and the
        /// posts turn it off; the posts and wait-BB still mark the turn as acted. The action
        /// buttons are rebuilt at the end.
        /// </summary>
        public void DoAction(PokerPlayerActions action, decimal amount, MousePosition mousePosition, params object[] args)
        {
            bool doCompleted = true;
            bool doMadeAction = false;

            if (!ValidatePlayerAction(action))
            {
                LogChannel.Info("Invalid action attempted! - " + action, null);
                return;
            }

            switch (action)
            {
                case PokerPlayerActions.SitIn:
                    ExecuteGameCommand(new Poker_SitInCmd());
                    ExecuteGameCommand(new Poker_UpdateStateCmd());
                    doCompleted = false;
                    // A manual sit-in clears a remembered sit-out click unless an auto rebuy is
                    // pending.
                    if (m_UserClickedSitOut && m_AttemptingAutoRebuy == false)
                    {
                        m_UserClickedSitOut = false;
                    }
                    break;
                case PokerPlayerActions.SitOut:
                    ExecuteGameCommand(new Poker_SitOutCmd());
                    ExecuteGameCommand(new Poker_UpdateStateCmd());
                    doCompleted = false;
                    break;
                case PokerPlayerActions.Fold:
                    {
                        ExecuteGameCommand(new Poker_FoldCmd(mousePosition));
                        // A local fold marks the table folded and sets FoldedCards from the hole
                        // cards.
                        m_Table.Folded = true;

                        PokerPlayer me = GetMe();
                        me.FoldedCards.Set(me.Cards, true);
                        break;
                    }
                case PokerPlayerActions.Call:
                    ExecuteGameCommand(new Poker_CallCmd(mousePosition));
                    break;
                case PokerPlayerActions.Check:
                    ExecuteGameCommand(new Poker_CheckCmd(mousePosition));
                    break;
                case PokerPlayerActions.PostAnte:
                    {
                        // Posts use the raise amount capped by the maximum, the same amount shown
                        // on the post buttons.
                        ExecuteGameCommand(new Poker_PostAnteCmd(Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount)));
                        doCompleted = false;
                        m_Table.PostedAnti = true;
                        break;
                    }
                case PokerPlayerActions.PostDB:
                    {
                        ExecuteGameCommand(new Poker_PostDBCmd(Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount)));
                        doCompleted = false;
                        doMadeAction = true;
                        m_Table.PostedDB = true;
                        PokerGame.InstanceOptions.AlwaysWaitBBFirstTime = false;
                        break;
                    }
                case PokerPlayerActions.PostBB:
                    {
                        ExecuteGameCommand(new Poker_PostBBCmd(Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount)));
                        doCompleted = false;
                        doMadeAction = true;
                        m_Table.PostedBB = true;
                        PokerGame.InstanceOptions.AlwaysWaitBBFirstTime = false;
                        break;
                    }
                case PokerPlayerActions.PostSB:
                    {
                        ExecuteGameCommand(new Poker_PostSBCmd(Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount)));
                        doCompleted = false;
                        doMadeAction = true;
                        m_Table.PostedSB = true;
                        PokerGame.InstanceOptions.AlwaysWaitBBFirstTime = false;
                        break;
                    }
                case PokerPlayerActions.BringIn:
                    {
                        ExecuteGameCommand(new Poker_PostBringInCmd(Math.Min(CurrentTurn.MaximumBetAmount, CurrentTurn.RaiseBetAmount)));
                        doCompleted = false;
                        m_Table.PostedBringIn = true;
                        break;
                    }
                case PokerPlayerActions.WaitBB:
                    {
                        ExecuteGameCommand(new Poker_WaitBBCmd());
                        doCompleted = false;
                        doMadeAction = true;
                        m_Table.WaitingBB = true;
                        break;
                    }
                case PokerPlayerActions.Raise:
                    {
                        // The amount sent is floored or rounded by ValidatePlayerBet; all-in is
                        // judged from the unrounded amount against the chips, so raising 250 with
                        // 250 in chips marks all-in.
                        ExecuteGameCommand(new Poker_RaiseCmd(ValidatePlayerBet(amount), mousePosition));
                        PokerPlayer me = GetMe();
                        m_Table.IsAllIn = (me != null) ? (me.Money.Amount == amount) : false;
                        break;
                    }
                case PokerPlayerActions.Bet:
                    {
                        ExecuteGameCommand(new Poker_BetCmd(ValidatePlayerBet(amount), mousePosition));
                        PokerPlayer me = GetMe();
                        m_Table.IsAllIn = (me != null) ? (me.Money.Amount == amount) : false;
                        break;
                    }
                case PokerPlayerActions.AllIn:
                case PokerPlayerActions.Client_BetOrRaiseAllIn:
                    {
                        ExecuteGameCommand(new Poker_AllInCmd(mousePosition));
                        m_Table.IsAllIn = true;
                        break;
                    }
                case PokerPlayerActions.Client_Muck:
                    {
                        ExecuteGameCommand(new Poker_MuckCardsCmd());
                        break;
                    }
                case PokerPlayerActions.Client_ShowCards:
                    {
                        ExecuteGameCommand(new Poker_ShowCardsCmd());
                        break;
                    }
                case PokerPlayerActions.Client_AlwaysMuck:
                    {
                        PokerGame.InstanceOptions.AutoMuck = true;
                        ExecuteGameCommand(new Poker_MuckCardsCmd());
                        break;
                    }
                case PokerPlayerActions.Client_JoinWaitList:
                    {
                        this.m_ShowWaitList.RaiseAsync(this, EventArgs.Empty);
                        break;
                    }
                case PokerPlayerActions.Client_UnJoinWaitList:
                    {
                        // Leaving the wait list removes this zone's record from the
                        // WaitListManager when one is found.
                        WaitListManager manager = ServiceLocator.Get<WaitListManager>();

                        WaitListRecord resource = manager.Find(this.Header);
                        DebugUtil.AssertNotNull(resource);
                        if (resource != null)
                        {
                            manager.Remove(resource);
                        }
                        break;
                    }
                case PokerPlayerActions.Client_CancelRebuy:
                    {
                        ExecuteGameCommand(new Poker_CancelRebuyCmd());
                        this.TableState.WaitForRebuy = false;
                        this.SetActionRequired(false, TimeSpan.Zero);
                    }
                    break;
                case PokerPlayerActions.Client_Rebuy:
                    // Expects args[0] to be an int amount and args[1] a string type; with fewer
                    // than two args nothing is sent.
                    if (args.Length >= 2)
                    {
                        int amt = (int) args[0];
                        string type = (string) args[1];
                        ExecuteGameCommand(new Poker_RebuyCmd(amt, type));
                        this.TableState.WaitForRebuy = false;
                        this.SetActionRequired(false, TimeSpan.Zero);
                    }
                    break;
                case PokerPlayerActions.Client_PlayNow:
                    {
                        // Play-now sits in at once and ends the wait for the big blind.
                        // doCompleted stays true, so the round and turn count as acted.
                        ExecuteGameCommand(new Poker_SitInCmd());
                        ExecuteGameCommand(new Poker_UpdateStateCmd());
                        m_Table.WaitingBB = false;
                        // Stop displaying waitingBB time extension (for Telesina)
                        // Note: This is not the action that disables AlwaysWaitBB option.
                        PokerGame.InstanceOptions.AlwaysWaitBBFirstTime = false;
                        break;
                    }
            }

            // Cases that leave doCompleted true, including muck, show, wait-list and rebuy
            // actions, also set MadeActionThisRound and MadeActionThisTurn.
            if (doCompleted)
            {
                m_Table.MadeActionThisRound = true;
                m_Table.MadeActionThisTurn = true;
                SetActionCompleted();
            }

            if (doMadeAction)
            {
                m_Table.MadeActionThisTurn = true;
                SetActionCompleted();
            }

            DetermineActionStates();
        }

        /// <summary>
        /// Arms or disarms a pre-action. For bet, raise and call types it stores the amount shown
        /// on the button, so that later turns can detect a changed amount and drop the pre-action.
        /// Fold-to-any-bet rebuilds the options at once, and every toggle plays the click sound.
        /// </summary>
        public void ActivatePreAction(ActionInfoBase<PreActions> info, bool activate)
        {
            if (activate)
            {
                TableState.ActivePreAction = info.Action;
                switch (info.Action)
                {
                    case PreActions.Bet:
                    case PreActions.BetRaiseAllIn:
                    case PreActions.Raise:
                        TableState.PreActionBetAmount = info.Amount.Amount;
                        break;
                    case PreActions.Call:
                    case PreActions.CallAllIn:
                        TableState.PreActionCallAmount = info.Amount.Amount;
                        break;
                }
            }
            else
            {
                TableState.ActivePreAction = PreActions.None;
            }

            if (info.Action == PreActions.FoldToAnyBet)
            {
                DetermineValidPreActions(CurrentTurn);
                this.DeterminePreActionStates();
            }

            PlaySound(SoundConstants.clickSound);
        }

        #endregion

        #endregion

        #region public functions

        public PokerPlayer GetMe()
        {
            // Null before initialization, without a poker controller, or when the controller's
            // seat number is outside 0 to 9, as it is for INVALID_SEATNO.
            return IsInitialized && (PokerController != null)
                        ? GetPlayerAtSeat(PokerController.PlayerSeatNo)
                        : null;
        }

        public bool IsValidAction(PokerPlayerActions action)
        {
            // Built on AvailableActions, which is None off-turn, so it returns false outside the
            // local turn.
            return FlagUtil.Contains(AvailableActions, action);
        }

        #endregion //public functions

        #region Private Functions

        private static String GetBreakTypeText(BreakType breakType)
        {
            // Break types without a case here, such as Unknown, give an empty name.
            var breakName = String.Empty;
            if (BreakType.Rebuy == breakType)
            {
                breakName = Translator.Translate(TranslationId.GameMessage_BreakRebuy);
            }
            else if (BreakType.Addon == breakType)
            {
                breakName = Translator.Translate(TranslationId.GameMessage_BreakAddon);
            }
            else if (BreakType.RebuyAddon == breakType)
            {
                breakName = Translator.Translate(TranslationId.GameMessage_BreakRebuyAddon);
            }
            else if (BreakType.Sync == breakType)
            {
                breakName = Translator.Translate(TranslationId.GameMessage_BreakSynchronized);
            }
            else if (BreakType.Regular == breakType)
            {
                breakName = Translator.Translate(TranslationId.GameMessage_BreakRegular);
            }
            return breakName;
        }

        /// <summary>
        /// Rebuy and add-on breaks use the period wording (extended or starting); other types use
        /// the generic starting text. The time string is total minutes plus ":00", so 300 seconds
        /// gives "5:00".
        /// </summary>
        private void TranslateBreakStarting(int remainingSeconds, BreakType breakType, bool extended)
        {
            TranslationId translationId;
            if (BreakType.Rebuy == breakType
                || BreakType.Addon == breakType
                || BreakType.RebuyAddon == breakType)
            {
                translationId = (extended ? TranslationId.GameMessage_BreakPeriodExtended : TranslationId.GameMessage_BreakPeriodStarting);
            }
            else
            {
                translationId = TranslationId.GameMessage_BreakStarting;
            }
            var breakName = GetBreakTypeText(breakType);
            var timeString = (TimeSpan.FromSeconds(remainingSeconds)).TotalMinutes + ":00";
            m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(translationId, breakName, timeString));
        }

        /// <summary>
        /// Rebuy and add-on breaks use the concluding-in or concluded wording; others use the
        /// generic started text. A positive remaining time sets the message duration; otherwise no
        /// duration is given.
        /// </summary>
        private void TranslateBreakStarted(int remainingSeconds, BreakType breakType, bool extended)
        {
            TranslationId translationId;
            if (BreakType.Rebuy == breakType
                || BreakType.Addon == breakType
                || BreakType.RebuyAddon == breakType)
            {
                translationId = (extended ? TranslationId.GameMessage_BreakPeriodConcludingIn : TranslationId.GameMessage_BreakPeriodConcluded);
            }
            else
            {
                translationId = TranslationId.GameMessage_BreakStarted;
            }
            var breakName = GetBreakTypeText(breakType);
            if (remainingSeconds > 0)
            {
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(translationId, breakName), TimeSpan.FromSeconds(remainingSeconds));
            }
            else
            {
                m_GameMessageManager.Add(GAMEMSG_ID_STATUS, Translator.Translate(translationId, breakName));
            }
        }

        private PokerPlayer GetPlayerAtSeat(int seatNo)
        {
            // Seat numbers outside 0 to 9, or beyond the created slots, return null; for example,
            // -1 and 10 both give null.
            return ((seatNo >= 0) && (seatNo < MAX_SEATS) && (seatNo < m_Players.Count)) ? m_Players[seatNo] : null;
        }

        /// <summary>
        /// Returns the first slot in seat order whose state is Empty, or null when the table is
        /// full.
        /// </summary>
        public PokerPlayer FindEmptySeat()
        {
            for (int i = 0, c = m_Players.Count; i < c; i++)
            {
                if (m_Players[i].State == PokerSeatState.Empty)
                {
                    return m_Players[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Tournament bets are floored to whole chips (99.99 becomes 99). Ring bets are rounded to
        /// two decimals with the default to-even midpoint rule, so 12.345 becomes 12.34 and 12.355
        /// becomes 12.36.
        /// </summary>
        private decimal ValidatePlayerBet(decimal amount)
        {
            if (!IsFractionalBetAllowed)
            {
                amount = Math.Floor(amount);
            }
            else
            {
                amount = Math.Round(amount, 2);
            }
            return amount;
        }
        
        /// <summary>
        /// Some client actions are decided without the turn check: sit in and out, muck and show,
        /// the wait list, rebuy and play-now. Everything else, including a sit-in that does not
        /// pass its own check, must be in the current turn's available actions and it must be the
        /// local player's turn.
        /// </summary>
        private bool ValidatePlayerAction(PokerPlayerActions action)
        {
            if (action == PokerPlayerActions.SitIn)
            {
                if (IsTournament && IsSittingOut)
                {
                    return true;
                }
                else if (IsSeatAssigned && IsSittingOut)
                {
                    return true;
                }
            }
            else if ((action == PokerPlayerActions.SitOut) && IsSeatAssigned)
            {
                return true;
            }
            else
            {
                if (IsSeatAssigned
                    && (action == PokerPlayerActions.Client_AlwaysMuck
                        || action == PokerPlayerActions.Client_Muck
                        || action == PokerPlayerActions.Client_ShowCards))
                {
                    return true;
                }

                if (action == PokerPlayerActions.Client_JoinWaitList)
                {
                    return !IsSeatAssigned;
                }
                else if (action == PokerPlayerActions.Client_UnJoinWaitList)
                {
                    return true;
                }

                // Rebuy and cancel-rebuy require a tournament, a held seat, no chips left and an
                // active rebuy wait.
                if (action == PokerPlayerActions.Client_CancelRebuy)
                {
                    if (!IsTournament || !IsSeatAssigned)
                    { return false; }
                    if (GetMe().Money.Amount > 0)
                    { return false; }
                    return TableState.WaitForRebuy;
                }

                if (action == PokerPlayerActions.Client_Rebuy)
                {
                    if (!IsTournament || !IsSeatAssigned)
                    { return false; }
                    if (GetMe().Money.Amount > 0)
                    { return false; }
                    return TableState.WaitForRebuy;
                }

                // Play-now is for ring-game players who hold a seat and are waiting for the big
                // blind.
                if (action == PokerPlayerActions.Client_PlayNow)
                {
                    if (IsTournament || !IsSeatAssigned)
                    { return false; }
                    if (GetMe().State != PokerSeatState.WaitBB)
                    { return false; }
                    return true;
                }
            }

            if (!FlagUtil.Contains(CurrentTurn.AvailableActions, action))
            {
                return false;
            }

            if (!IsMyTurn)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Update

        /// <summary>
        /// Skips the work when base.Update fails. Otherwise it checks the time-to-act warning,
        /// samples connection quality every 45 seconds into the local seat, and logs a warning when
        /// quality is below 50.
        /// </summary>
        protected override bool Update()
        {
            if (!base.Update())
            {
                return false;
            }

            DisplayTimeToAct();

            if (m_ConnectionQualityTimeOut != null && this.GameController != null)
            {
                m_ConnectionQualityTimeOut.Update(this.TimeDelta);
                if (m_ConnectionQualityTimeOut.IsExpired)
                {
                    m_ConnectionQualityTimeOut.Reset();
                    PokerPlayer me = this.GetMe();
                    if (me != null)
                    {
                        me.ConnectionQuality = this.GameController.SessionState.Quality;
                    }
                    if (this.GameController.SessionState.Quality < 50)
                    {
                        LogChannel.Warning("Connnection => " + this.GameController.SessionState, this.Header.ObjectID);
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
