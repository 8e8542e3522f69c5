/*
 * Defines a disposable network connection. It raises events on connect, on disconnect with a
 * reason, on received messages and on pong. Callers use it to connect, build messages for a
 * session, send them and ping.
 */
using System;
using System.Collections.Generic;

namespace TORRILOR.Net
{
  public delegate void ConnectionEvent( IConnection connection );
  public delegate void ConnectionDisconnectedEvent( IConnection connection, string reason );
  /// <summary>
  /// Received messages come as an enumerable batch, so one event can carry several messages.
  /// </summary>
  public delegate void ConnectionRecMsgEvent( IConnection connection, IEnumerable<IMsgReadable> msg );

  public interface IConnection : IDisposable
  {
    event ConnectionEvent OnConnected;
    event ConnectionDisconnectedEvent OnDisconnect;
    event ConnectionRecMsgEvent OnReceive;
    event ConnectionEvent OnPongReceived;

    HostAndPort Host { get; }
    bool IsConnected { get; }
    DateTime LastSendTime { get; }
    DateTime LastReceiveTime { get; }
    int MaximumMessageSize { get; }
    int BytesSentPerSecond { get; }

    void Connect();
    void Close( string reason = null );

    IMsgWriteable CreateMsg( PokerMsg msgId, SessionID sessionid );
    void Send( IMsgWriteable msg );
    void SendPing();
  }
}
