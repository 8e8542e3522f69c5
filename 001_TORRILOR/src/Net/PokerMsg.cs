namespace TORRILOR.Net
{
  /// <summary>
  /// Enum values are the same on both the client and the server.  This enumeration
  /// contains the values themselves and are significant.  Do not change the existing
  /// values of any message IDs once they have been defined.
  ///
  /// On the server, this is mapped to communications
  /// protocol specific names.
  /// </summary>
  public enum PokerMsg
  {
    // ##### PLAYER DATABASE ############################################
    PlayerConnect = 100,
    /// <summary>
    /// Player-sent messages, numbered 100 to 121. Client and server must agree on every value, so
    /// add new ones at the end and never renumber.
    /// </summary>
    PlayerChat = 101,
    PlayerDisconnect = 102,
    PlayerLeaveTable = 103,
    PlayerReqSeat = 104,
    PlayerBuyIn = 105,
    PlayerSittingOut = 106,
    PlayerSittingIn = 107,
    PlayerFold = 108,
    PlayerCheck = 109,
    PlayerBet = 110,
    PlayerRaise = 111,
    PlayerAllIn = 112,
    PlayerCall = 113,
    PlayerShowCards = 114,
    PlayerSitOutNextHand = 115,
    PlayerUpdateState = 116,
    PlayerWaitBB = 117,
    PlayerReqTournamentInfo = 118,
    PlayerRebuyAddon = 119,
    PlayerCastVote = 120,
    PlayerUpdateVoteState = 121,

    // ##### SESSION DATABASE ############################################
    TableState = 200,
    /// <summary>
    /// Table and session messages, numbered 200 to 234, sent by the server.
    /// </summary>
    TableSeatState = 201,
    TableChat = 202,
    TableUpdate = 203,
    TableConnected = 204,
    TablePlayerLeave = 205,
    TableSeatReserved = 206,
    TableReqSeatDenied = 207,
    TablePlayerTurn = 208,
    TablePlayerQueryMuck = 209,
    TableServerMessage = 210,
    TableHandStart = 211,
    TableDealCards = 212,
    TableShowDown = 213,
    TableDealerChat = 214,
    TablePlayerShowCards = 215,
    TableHandEnd = 216,
    TableStartShowDown = 217,
    /// <summary>
    /// Reported by the game server, not by the client.
    /// </summary>
    TableError = 218, // An error occurred in the Game Server
    TableDisconnect = 219,
    TableTournamentInfo = 220,
    TableTournamentUpdate = 221,
    TableHello = 222,
    TablePlayerRoundBye = 223,
    TableWaitRoundStart = 224,
    TableWaitTournamentStart = 225,
    TableWaitBreakStart = 226,
    TableInBreak = 227,
    TablePlayerCPBalance = 228,
    TablePlayerRebuyStatus = 229,
    TableStatistics = 230,
    TableHandMuckedCards = 231,
    TableSwitchHost = 232,
    TableVoteState = 233,
    TableTournamentStatistics = 234,

    // ##### SERVER OTHERS ##############################################
    Ping = 300,
    /// <summary>
    /// Pong answers Ping. IConnection raises OnPongReceived when one arrives.
    /// </summary>
    Pong = 301,
    ServerNotification = 302,
    /// <summary>
    /// One message carrying several others. This needs the ALLOW_COMPOSITE_MESSAGES option.
    /// </summary>
    ProtocolCompoundMsg = 303,
    ProtocolOptions = 304,
    ProxyConnected = 305,

    // LOBBY MGR ######################################################
    LobbyRequest = 600,
    /// <summary>
    /// A lobby response can arrive in parts. More marks a part with more to follow, and Last marks
    /// the final part.
    /// </summary>
    LobbyResponseMore = 601,
    LobbyResponseLast = 602,
    LobbyDisconnect = 603,
    LobbyError = 604,
    LobbyResponseProgress = 605,

    /// <summary>
    /// Related to the ENABLE_LOBBYDATA_LOOKUPTABLE option.
    /// </summary>
    LobbyUpdateRequestLookupTable = 606,

    // LOBBY-CLIENT-SERVER-HTML #######################################
    LobbyQuery = 700,
    /// <summary>
    /// Lobby messages, numbered 700 to 710.
    /// </summary>
    LobbyQueryDelta = 701,
    LobbyResults = 702,
    LobbyDeletedNode = 703,
    LobbySubscribeView = 704,
    LobbyUnsubscribeView = 705,
    LobbySubscribeChat = 706,
    LobbyUnsubscribeChat = 707,
    LobbyChatFeed = 708,
    LobbyResultNodeList = 709,
    LobbyResultAlias = 710,

    // WARDEN #########################################################
    WardenCommand = 750,
    /// <summary>
    /// Warden responses also come in parts, with More and Last just like lobby responses.
    /// </summary>
    WardenResponseMore = 751,
    WardenResponseLast = 752,
    WardenAlert = 753,
    WardenCaptcha = 754,

    // ENCRYPTION #####################################################
    EncryptRequest = 800,
    /// <summary>
    /// Key exchange messages, numbered 800 to 803.
    /// </summary>
    ClientPublicKey = 801,
    ServerSessionKey = 802,
    ClientPublicKeyWithProtocolVersion = 803,

    // COMMANDS
    ErrorActionOutOfTurn = 900,
    /// <summary>
    /// Errors the server sends back when a player action is rejected.
    /// </summary>
    ErrorInvalidAction = 901,
    ErrorInvalidBetAmount = 902,
    ErrorInvalidBuyInAmount = 903
  };
}
