namespace TORRILOR.Game.Poker.Controllers {
    using TORRILOR.Game.Poker.Headers;
    using System.Collections.Generic;

    /// <summary>
    /// Raised when a seat request is refused, with the seat-specific error code.
    /// </summary>
    public delegate void TTableSeatReqDenied(TableSeatErrorCode errorNo);
    /// <summary>
    /// Raised once per pot at showdown; the hi and lo winner lists are separate, so a pot without a
    /// lo half can leave that list empty.
    /// </summary>
    public delegate void TTableShowDownEvent(int potNo, decimal potAmount, List<PotWinnerInfo> hiWinnerInfo, List<PotWinnerInfo> loWinnerInfo);
    public delegate void TTableStartShowDown(int potNo, string potPlayerInfo);
    public delegate void TTournamentInfoEvent(string XML);

    /// <summary>
    /// Raised for a table break; remainingSeconds counts down to the end of the break and extended
    /// marks a lengthened break.
    /// </summary>
    public delegate void TableBreakEvent(int remainingSeconds, BreakType breakType, bool extended);
    /// <summary>
    /// Reasons a table action can be rejected; Unknown is the last value, used when no other code
    /// fits.
    /// </summary>
    public enum TableErrorCode
    {
        ActionOutOfTurn,
        InvalidAction,
        InvalidBetAmount,
        InvalidBuyInAmount,
        SeatDenied,
        DuplicatedIP,
        RebuyAddonDenied,
        GenericError,
        InvalidSession,
        UserLimitsExceeded,
        Unknown,
        GameIsNotOpen,
        GameIsFull,
        ActionMaintenance,
        GameClosed
    }
    public delegate void TableEvent();

    public delegate void TableHandEvent(string handid);

    public delegate void TableHandMuckedCardsEvent(List<MuckInfo> muckedCards);

    public delegate void TablePlayerRebuyStatusEvent(string statusID);
    /// <summary>
    /// A general event handler used for the various player events coming out of the server.
    /// </summary>
    /// <param name="seatNo">The players seat that the event is related to.</param>
    public delegate void TablePlayerShowCardsEvent(int seatNo,TORRILOR.Game.Common.CardCollection cards, bool dimCards);

    /// <summary>
    /// Raised when the turn moves to a seat; myTurn tells the local player's view whether it must
    /// act.
    /// </summary>
    public delegate void TablePlayerTurnEvent(int seatNo, bool myTurn, TurnState info);

    /// <summary>
    /// Unknown is value 0, so a default TableSeatErrorCode reads as Unknown rather than SeatDenied.
    /// </summary>
    public enum TableSeatErrorCode
    {
        Unknown,
        SeatDenied
    }

    /// <summary>
    /// Event handler used by the table controller to communicate all events occuring as the result
    /// of a seat-related request
    /// </summary>
    public delegate void TableSeatReservedEvent(BuyinInfo buyIn);

    public delegate void TableSeatStateEvent(PlayerState state);

    public delegate void TableStateEvent(TableState state);
    /// <summary>
    /// A general event handler used for table statistics/information passed
    /// to the client.
    /// </summary>
    /// <param name="handsPerHour">Hands per hour stat.</param>
    /// <param name="avgPot">Average pot stat.</param>
    /// <param name="viewFlopPerc">Input 1 stat (saw flop %).</param>
    /// <param name="observerCount">Input 2 stat (no. observers).</param>
    public delegate void TableStatisticsEvent(decimal handsPerHour, decimal avgPot, int viewFlopPerc, int observerCount);

    public delegate void TableTournamentInfo(string xml);

    public delegate void TableTournamentReEnter(int TSID);

    /// <summary>
    /// topIndex and bottomIndex bound the slice of the standings carried in playerInfo.
    /// </summary>
    public delegate void TableTournamentStatistics(int topIndex, int bottomIndex, List<TournamentPlayerInfo> playerInfo);
}
