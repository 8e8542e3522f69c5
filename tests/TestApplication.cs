namespace Tests
{
    using System.IO;
    using System.Threading;
    using GameServer;
    using TORRILOR;
    using TORRILOR.Game.Assets;
    using TORRILOR.Game.Assets.Types;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Util;
    using Xunit;

    /// <summary>
    /// The application as a program derives it: no window, the start steps of TORRILORApplication.
    /// Tests that start one share the "Application" collection, since Current is one per process.
    /// </summary>
    internal sealed class TestApplication : TORRILORApplication
    {
        public TestApplication()
            : base("TestApplication")
        {
        }

        /// <summary>
        /// Starts an application with command-line style "key=value" arguments, as the programs do.
        /// Work it posts to its UI runs on the pool; a failure there is logged (the WPF programs'
        /// dispatcher reports it) instead of ending the test process.
        /// </summary>
        public static TestApplication Start(params string[] args)
        {
            return StartWithUI(new PoolContext(), args);
        }

        /// <summary>
        /// Starts an application whose UI context is <paramref name="ui"/>.
        /// </summary>
        public static TestApplication StartWithUI(SynchronizationContext ui, params string[] args)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                TestApplication app = new TestApplication();
                app.Init(new NamedArgumentList(StringUtil.BuildKeyValuePairDictionary(args, '=')));
                return app;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Starts the client as its splash does: the bootstrap text, served by a web stand-in made
        /// here, names <paramref name="lobby"/>; a skin with its site ids; LoadClientInfoUpdates.
        /// </summary>
        public static TestApplication StartClient(SynchronizationContext ui, LobbyStandIn lobby, out HttpStandIn web)
        {
            web = new HttpStandIn(0, "ClientServiceURLS=127.0.0.1:" + lobby.Port + "\nSecure=False\n");
            TestApplication app = StartWithUI(ui, "URL_Update=http://127.0.0.1:" + web.Port + "/update.txt");
            SkinDefinition skin = Skin.Load(null);
            skin.SiteID = "42";
            skin.SkinID = "TST";
            Skin.Current = skin;
            LoadClientInfoUpdates();
            return app;
        }

        /// <summary>
        /// Loads a skin from <paramref name="xaml"/> through the asset manager, as the programs load theirs.
        /// </summary>
        public static SkinDefinition LoadSkin(string xaml)
        {
            AddAsset(new SimpleAssetIDTable(), "SkinFile", "skin.xaml", xaml);
            return Skin.Load(ServiceLocator.Get<AssetManager>().GetAsset("SkinFile", CacheOptions.Never, CacheTimeToLive.Zero) as BinaryAsset);
        }

        /// <summary>
        /// Runs <paramref name="body"/> in a new application domain, whose application and skin are its
        /// own: Mono's System.Xaml fails on every XAML load once its WindowsBase (loaded by other tests)
        /// is in the domain.
        /// </summary>
        public static void InFreshDomain(System.CrossAppDomainDelegate body)
        {
            System.AppDomain domain = System.AppDomain.CreateDomain("fresh", null, System.AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
            }
            finally
            {
                System.AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Writes a file and maps an asset id to it in the asset manager's table.
        /// </summary>
        public static void AddAsset(SimpleAssetIDTable table, string assetId, string fileName, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), "tests-" + System.Guid.NewGuid().ToString("N") + "-" + fileName);
            File.WriteAllText(path, content);
            table.Add(assetId, AssetType.Binary, new System.Uri(path).AbsoluteUri, string.Empty, true);
            ServiceLocator.Get<AssetManager>().AssignAssetIDTable(table);
        }
    }

    /// <summary>
    /// Runs posted work on the pool and logs what fails in it.
    /// </summary>
    internal sealed class PoolContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    d(state);
                }
                catch (System.Exception e)
                {
                    Log.Error(e, "posted UI work failed");
                }
            });
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    [CollectionDefinition("Application", DisableParallelization = true)]
    public class ApplicationCollection
    {
    }
}
