namespace Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using GameServer;
    using TORRILOR;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Lobby;
    using TORRILOR.Lobby.Filters;
    using TORRILOR.Net;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using Xunit;

    /// <summary>
    /// The lobby service as the client runs it: the application reads its bootstrap text from the
    /// web stand-in, the lobby connects to the lobby stand-in it names and logs in.
    /// </summary>
    [Collection("Application")]
    public class GameLobbyTests : IDisposable
    {
        private static readonly string s_Folder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly LobbyStandIn m_LobbyServer = new LobbyStandIn(0, Path.Combine(s_Folder, "accounts.txt"), Path.Combine(s_Folder, "lobby.txt"));
        private readonly HttpStandIn m_Web;
        private readonly TestApplication m_App;
        private readonly GameLobby m_Lobby;

        public GameLobbyTests()
        {
            m_Web = new HttpStandIn(0, "ClientServiceURLS=127.0.0.1:" + m_LobbyServer.Port + "\nSecure=False\n");
            m_App = TestApplication.Start("URL_Update=http://127.0.0.1:" + m_Web.Port + "/update.txt");
            SkinDefinition skin = Skin.Load(null);
            skin.SiteID = "42";
            skin.SkinID = "TST";
            Skin.Current = skin;
            TORRILORApplication.LoadClientInfoUpdates();
            m_Lobby = ServiceLocator.Get<GameLobby>();
        }

        public void Dispose()
        {
            m_Lobby.Disconnect();
            WaitFor(() => !m_Lobby.IsConnected, "the lobby did not disconnect");
            m_App.Shutdown();
            m_LobbyServer.Dispose();
            m_Web.Dispose();
        }

        private static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition(), what);
        }

        private static void Complete(LobbyRequestHandle handle)
        {
            Assert.True(handle.Completed.WaitOne(20000), "no answer");
            Assert.False(handle.IsError, handle.LastErrorDetails);
        }

        private void ConnectAndLogin(string user, string password)
        {
            Complete(m_Lobby.Connect(m_App.LobbyHostList));
            WaitFor(() => m_Lobby.IsConnected, "the lobby is not ready");
            Complete(m_Lobby.Login(new LoginCredential(user, password)));
            WaitFor(() => m_Lobby.IsLoggedIn, "not logged in");
        }

        [Fact]
        public void BootstrapTextNamesTheLobbyWhereTheUserLogsInAndGetsABalance()
        {
            Assert.Equal(new[] { new HostAndPort("127.0.0.1", m_LobbyServer.Port) }, m_App.LobbyHostList);

            ConnectAndLogin("alice", "alice-pass");
            Complete(m_Lobby.RefreshUserBalance(CurrencyCode.USD));

            Assert.False(m_Lobby.IsAnonymous);
            Assert.Equal("Alice", m_Lobby.User.NickName);
            Assert.Equal(1500m, m_Lobby.User.Balance(CurrencyCode.USD).Amount);
        }

        [Fact]
        public void WrongPasswordGivesLoginFailed()
        {
            Complete(m_Lobby.Connect(m_App.LobbyHostList));
            LobbyRequestHandle login = m_Lobby.Login(new LoginCredential("alice", "wrong"));
            Assert.True(login.Completed.WaitOne(20000), "no answer");

            Assert.True(login.IsError);
            Assert.Equal(LobbyErrorCode.ErrLoginFailed, login.LastErrorCode);
            Assert.False(m_Lobby.IsLoggedIn);
        }
    }
}
