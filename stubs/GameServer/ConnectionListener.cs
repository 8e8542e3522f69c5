// Stand-in for the game's servers: the accept loop that its lobby and table parts share.
using System;
using System.Net.Sockets;
using System.Threading;
using TORRILOR.Net.Impl;

namespace GameServer
{
    /// <summary>
    /// Accepts the client connections of a stand-in server until its listener stops.
    /// </summary>
    internal static class ConnectionListener
    {
        /// <summary>
        /// Starts accepting on a background thread: each connection is handed to
        /// <paramref name="accepted"/> on that thread, then to <paramref name="start"/> (the
        /// hand-shake) on the pool.
        /// </summary>
        public static void Start(TcpListener listener, Action<PokerNetConnection> accepted, Action<PokerNetConnection> start)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = new PokerNetConnection(listener.AcceptSocket());
                        accepted(client);
                        ThreadPool.QueueUserWorkItem(_ => start(client));
                    }
                }
                catch (SocketException)
                {
                    // stopped
                }
                catch (ObjectDisposedException)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }
    }
}
