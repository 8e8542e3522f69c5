namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using GameServer;
    using PokerClient.UI.LobbyViews;
    using TORRILOR.Game.Poker;
    using TORRILOR.IO;
    using TORRILOR.Lobby;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using Xunit;

    /// <summary>
    /// The Quick Seat view of the shipped skin against the lobby stand-in serving the shipped lobby.txt.
    /// It runs in a domain of its own: the skin is read before the client's assembly, which names WPF's,
    /// is loaded (as in DefaultSkinTests); and a BasicTable builds its sit and go filter from
    /// LobbyGameFilterPart, whose layout needs WPF's Visibility enum, which Mono lacks, so the domain
    /// resolves PresentationCore to an assembly holding that enum alone.
    /// </summary>
    [Collection("Application")]
    public class QuickSeatTests
    {
        [Fact]
        public void ShippedItemsFindAGameBeforeAndAfterTheirSettingsAreSavedAndReadBack()
        {
            TestApplication.InFreshDomain(Run);
        }

        private static void Run()
        {
            // No lambda here: the class caches its lambdas in one nested class whose fields name BasicTable.
            AppDomain.CurrentDomain.AssemblyResolve += VisibilityOnly;
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            HttpStandIn web;
            using (var lobbyServer = new LobbyStandIn(0, Path.Combine(folder, "accounts.txt"), Path.Combine(folder, "lobby.txt")))
            {
                TestApplication app = TestApplication.StartClient(new PoolContext(), lobbyServer, out web);
                try
                {
                    SkinDefinition skin = TestApplication.LoadSkin(File.ReadAllText(Path.Combine(folder, "Skin.Default.skin.xaml")));
                    SkinLobbyGame quickSeat = ((SkinLobbyGameList)skin.GetValue("DefaultGameList", null)).Games[2];
                    Wait.ForLogin(ServiceLocator.Get<GameLobby>(), app.LobbyHostList, "alice", "alice-pass");
                    SaveAndReadBack(quickSeat.Name, ((SkinBasicLobbyView)quickSeat.Views[0]).Items);
                }
                finally
                {
                    app.Shutdown();
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Apart from Run, so that the client's assembly is loaded only once the skin is read.
        /// </summary>
        private static void SaveAndReadBack(string game, IEnumerable<SkinBasicLobbyItem> items)
        {
            using (IStorageProvider stored = StorageProviderFactory.Instance.Create(BasicLobbyView.QUICKSEAT_STORAGE_ID, StorageProviderFactory.StorageType.FileSystem))
            {
                stored.Delete();
            }

            var view = new BasicLobbyView(game, items);
            AssertEachFinds(view, "/RG/TexasHoldem/101", "/RG/Omaha/201", "/TN/Tournaments/5003");

            // The settings dialogs on OK (the sit and go's with Cash entry), then the view's save.
            foreach (BasicTable table in view.BasicTables)
            {
                table.MarkAsModified();
            }
            view.BasicTables[2].EntryType = EntryType.CASH;
            view.SaveTablesToStorage();

            var readBack = new BasicLobbyView(game, items);
            for (int i = 0; i < 3; i++)
            {
                BasicTable read = readBack.BasicTables[i];
                Assert.NotSame(view.BasicTables[i], read);
                Assert.True(read.HasChanged && read.Stakes.Equals(view.BasicTables[i].Stakes) && read.EntryType == view.BasicTables[i].EntryType);
            }
            AssertEachFinds(readBack, "/RG/TexasHoldem/101", "/RG/Omaha/201", "/TN/Tournaments/5003");
        }

        /// <summary>
        /// As the view is shown: each table asks the lobby for its games and keeps those it matches.
        /// </summary>
        private static void AssertEachFinds(BasicLobbyView view, params string[] objectIds)
        {
            view.PrepareForDisplay();
            Wait.For(() => view.BasicTables.All(t => t.SearchResults != null && t.SearchResults.Any()), "a quick seat item found no game", 60);
            Assert.Equal(objectIds, view.BasicTables.Select(t => t.SearchResults.First().ObjectID));
        }

        private static Assembly VisibilityOnly(object sender, ResolveEventArgs args)
        {
            if (!args.Name.StartsWith("PresentationCore,", StringComparison.Ordinal))
            {
                return null;
            }

            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(args.Name), AssemblyBuilderAccess.Run);
            EnumBuilder visibility = assembly.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte));
            visibility.CreateType();
            return assembly;
        }
    }
}
