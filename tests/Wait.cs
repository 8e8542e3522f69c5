// Mono's loader has crashed (SIGSEGV in g_str_hash) when several test threads load the first
// assemblies at once; the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System;
    using System.Threading;
    using TORRILOR.Lobby;
    using TORRILOR.Net;
    using Xunit;

    /// <summary>
    /// Waiting for what the programs, stand-ins and services do on their own threads.
    /// </summary>
    internal static class Wait
    {
        /// <summary>
        /// Polls <paramref name="condition"/> for up to <paramref name="seconds"/>, then asserts it.
        /// </summary>
        public static void For(Func<bool> condition, string what, int seconds)
        {
            for (int i = 0; i < seconds * 20 && !condition(); i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition(), what);
        }

        /// <summary>
        /// Waits for the lobby's answer to a request and asserts it is not an error.
        /// </summary>
        public static void Complete(LobbyRequestHandle handle)
        {
            Assert.True(handle.Completed.WaitOne(30000), "no answer");
            Assert.False(handle.IsError, handle.LastErrorDetails);
        }

        /// <summary>
        /// Connects the lobby to <paramref name="hosts"/> and logs the user in, waiting for each.
        /// </summary>
        public static void ForLogin(GameLobby lobby, HostAndPort[] hosts, string user, string password)
        {
            Complete(lobby.Connect(hosts));
            For(() => lobby.IsConnected, "the lobby is not ready", 30);
            Complete(lobby.Login(new LoginCredential(user, password)));
            For(() => lobby.IsLoggedIn, "not logged in", 30);
        }
    }
}
