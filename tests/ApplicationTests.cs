namespace Tests
{
    using System;
    using System.IO;
    using TORRILOR;
    using TORRILOR.Game.Assets;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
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
            ServiceLocator.Get<GameOptionsManager>().CreateProfile<PokerGameOptions>().Graphics.UserGraphicsQuality = GraphicsQuality.Medium;
            app.Shutdown();

            // A new process has an options manager of its own, which reads what the last one stored.
            ServiceLocator.Register((GameOptionsManager)Activator.CreateInstance(typeof(GameOptionsManager), true));
            app = TestApplication.Start();
            try
            {
                Assert.Equal(GraphicsQuality.Medium, app.GraphicsQuality);
            }
            finally
            {
                ServiceLocator.Get<GameOptionsManager>().Default.Graphics.UserGraphicsQuality = GraphicsQuality.Unknown;
                app.Shutdown();
            }
        }

        [Fact]
        public void UnknownEnvironmentKeepsProduction()
        {
            TestApplication app = TestApplication.Start("Environment=Nowhere");
            app.Shutdown();
            Assert.Equal(TORRILOREnvironment.Production, app.Environment);
        }
    }
}
