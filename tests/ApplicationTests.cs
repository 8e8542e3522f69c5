/*
 * Starts and stops the shared TestApplication to check how the application reads key=value
 * arguments, picks its environment, opens its log and initializes the asset and localization
 * services, and how user options persist across restarts. TORRILORApplication.Current and the
 * ServiceLocator registrations are static and carry over from one test to the next, so the tests
 * shut the application down, mostly in finally blocks. The Application collection keeps these
 * tests from running in parallel with the other classes that share it. Tests that write persistent
 * options set them back before shutting down, so later runs do not start with them.
 */
namespace Tests
{
    using System;
    using System.IO;
    using TORRILOR;
    using TORRILOR.Game.Assets;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.IO;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using Xunit;

    /// <summary>
    /// The application's start: arguments, environment, log file and core services.
    /// </summary>
    [Collection("Application")]
    public class ApplicationTests
    {
        [Fact]
        public void StartsWithKeyValueArgumentsChoosesEnvironmentAndStartsLogAndServices()
        {
            // Arguments are Name=Value pairs. The environment and graphics quality come back as
            // enums, while SkinId stays readable as raw text through Arguments.Get.
            TestApplication app = TestApplication.Start("Environment=QA", "SkinId=Test", "GraphicsQuality=Low");
            try
            {
                Assert.Same(app, TORRILORApplication.Current);
                Assert.Equal(TORRILOREnvironment.QA, app.Environment);
                Assert.Equal("Test", app.Arguments.Get("SkinId", null));
                Assert.Equal(GraphicsQuality.Low, app.GraphicsQuality);
                Assert.True(File.Exists(app.LogFilePath));
                Assert.True(ServiceLocator.Get<AssetManager>().IsInitialized);
                Assert.True(ServiceLocator.Get<LocalizationManager>().IsInitialized);
            }
            finally
            {
                app.Shutdown();
            }
        }

        [Fact]
        public void OptionSetThroughTheProfileIsReadBackAfterARestart()
        {
            TestApplication app = TestApplication.Start();
            // CreateProfile gives a PokerGameOptions profile. The graphics quality set on it is
            // what the next start must report as app.GraphicsQuality.
            ServiceLocator.Get<GameOptionsManager>().CreateProfile<PokerGameOptions>().Graphics.UserGraphicsQuality = GraphicsQuality.Medium;
            app.Shutdown();

            // A new process has an options manager of its own, which reads what the last one stored.
            ServiceLocator.Register((GameOptionsManager)Activator.CreateInstance(typeof(GameOptionsManager), true));
            // This start can only see Medium through storage, since the options manager that held
            // it in memory was replaced just above.
            app = TestApplication.Start();
            try
            {
                Assert.Equal(GraphicsQuality.Medium, app.GraphicsQuality);
            }
            finally
            {
                // Resetting to Unknown keeps Medium out of the persistent store that later tests
                // and runs read.
                ServiceLocator.Get<GameOptionsManager>().Default.Graphics.UserGraphicsQuality = GraphicsQuality.Unknown;
                app.Shutdown();
            }
        }

        [Fact]
        public void OptionTheNotifierStoresWhileTheClientRunsOutlivesTheClientsSave()
        {
            TestApplication app = TestApplication.Start();
            // The notifier's options window writes the file through a store of its own.
            IKeyValueStorageProvider notifier = StorageProviderFactory.Instance.CreateKeyValue(GameOptionsManager.STORAGE_KEY, StorageProviderFactory.StorageType.Persistent);
            // Keys are the category and the option name joined by an underscore.
            notifier.Set(UserOptions.CAT + "_" + UserOptions.OPT_SHUTDOWNNOTIFIERONCLIENTCLOSE, true);
            // Flushing now puts the value on disk before the client's own options are changed and
            // saved.
            notifier.Flush();
            try
            {
                ServiceLocator.Get<GameOptionsManager>().Default.Graphics.UserGraphicsQuality = GraphicsQuality.Medium;
                ServiceLocator.Get<GameOptionsManager>().Default.Flush();
                // A fresh store reads what is on disk, not what either in-memory copy holds. The
                // notifier's true must still be there after the client's flush.
                IKeyValueStorageProvider stored = StorageProviderFactory.Instance.CreateKeyValue(GameOptionsManager.STORAGE_KEY, StorageProviderFactory.StorageType.Persistent);
                Assert.Equal(true, stored.Get(UserOptions.CAT + "_" + UserOptions.OPT_SHUTDOWNNOTIFIERONCLIENTCLOSE));
            }
            finally
            {
                // Both options go back to their defaults so the persisted file does not carry them
                // into later tests.
                ServiceLocator.Get<GameOptionsManager>().Default.User.ShutdownNotifierOnClientClose = false;
                ServiceLocator.Get<GameOptionsManager>().Default.Graphics.UserGraphicsQuality = GraphicsQuality.Unknown;
                app.Shutdown();
            }
        }

        [Fact]
        public void UnknownEnvironmentKeepsProduction()
        {
            // Nowhere matches no TORRILOREnvironment value. The assert after Shutdown shows that
            // the environment stays Production and the start does not fail.
            TestApplication app = TestApplication.Start("Environment=Nowhere");
            app.Shutdown();
            Assert.Equal(TORRILOREnvironment.Production, app.Environment);
        }
    }
}
