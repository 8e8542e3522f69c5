/*
 * Delegate signatures for table events: balances, login, muck queries, pings, dealer and player
 * chat, table errors, reconnects and host switches.
 */
using TORRILOR.Game.Common;
using TORRILOR.Net;
using System.ServiceModel;

namespace TORRILOR.Game.Poker.Controllers
{
	public delegate void TTablePlayerCPBalance( decimal cakePoints, int goldChips );

	public delegate void TLoginEvent( string Email, string Password );

	public delegate void TTablePlayerQueryMuck( int QueryTimeoutSecs );

	public delegate void TPongEvent( int PingTime );

	/// <summary>
	/// With params, the message arguments can be passed as a list or as one array.
	/// </summary>
	public delegate void TDealerChatEvent( DealerChatType DealerChat, params string[] p );

	/// <summary>
	/// The ref parameter lets a handler set CancelLogin and the invoker read the new value back.
	/// </summary>
	public delegate void TPlayerLoginRequired( ref bool CancelLogin );

	public delegate void TPlayerChatEvent( string playerName, string chatMsg, PlayerChatType ChatType );

	public delegate void TNotifyTableError( TableErrorCode ErrNo, params string[] p );

	public delegate void TReconnectEvent( bool ReconnectSuccessful );

	public delegate void TReconnectProgressEvent( int count, string host, int port );

	public delegate void SwitchHostEvent( string host, int port, int delaySecs );
}
