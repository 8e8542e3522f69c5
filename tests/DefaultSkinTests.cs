namespace Tests
{
    using System.IO;
    using TORRILOR.Game.Assets;
    using TORRILOR.Game.Assets.Types;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using Xunit;

    /// <summary>
    /// The skin.xaml shipped in Skin.Default, loaded through Skin.Load, gives what the client's start reads.
    /// </summary>
    [Collection("Application")]
    public class DefaultSkinTests
    {
        [Fact]
        public void ShippedSkinGivesUpdateAddressLobbyViewsAndMenu()
        {
            System.AppDomain domain = System.AppDomain.CreateDomain("skin", null, System.AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(ReadShippedSkin);
            }
            finally
            {
                System.AppDomain.Unload(domain);
            }
        }

        private static void ReadShippedSkin()
        {
            TestApplication.Start();
            string xaml = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Skin.Default.skin.xaml"));
            TestApplication.AddAsset(new SimpleAssetIDTable(), "SkinFile", "skin.xaml", xaml);
            SkinDefinition skin = Skin.Load(ServiceLocator.Get<AssetManager>().GetAsset("SkinFile", CacheOptions.Never, CacheTimeToLive.Zero) as BinaryAsset);

            Assert.Equal("1", skin.SiteID);
            Assert.Equal("en", skin.DefaultLanguage);
            Assert.False(skin.HasProperty("URL_LaunchPage"));
            Assert.Equal("http://127.0.0.1:8080/update.txt", skin.GetValue<string>("URL_" + SkinUrlPropertyNames.Update, null));

            SkinLobbyGameList games = skin.GetValue("DefaultGameList", null) as SkinLobbyGameList;
            Assert.NotNull(games);
            Assert.Equal(new[] { SkinGridLobbyView.SkinGridLobbyViewType.PokerRingGame, SkinGridLobbyView.SkinGridLobbyViewType.PokerSitAndGo, SkinGridLobbyView.SkinGridLobbyViewType.PokerTournament },
                games.Games[0].Views.ConvertAll(v => ((SkinGridLobbyView)v).Type).ToArray());
            Assert.IsType<SkinWebLobbyView>(games.Games[1].Views[0]);

            Assert.Equal("http://127.0.0.1:8080/cashier", skin.GetValue<string>("URL_" + SkinUrlPropertyNames.CashierSummary, null));

            // The skin's asset list becomes the asset manager's table: the translations resolve to the skin's own resource.
            AssetRecord translations;
            Assert.True(skin.Assets.Find(TORRILOR.Localization.DefaultTranslator.POKER_CLIENT_DICTIONARY, out translations));
            Assert.Equal(TORRILOR.Localization.DefaultTranslator.POKER_CLIENT_DICTIONARY, translations.AssetID);
            Assert.Equal(AssetType.Binary, translations.AssetType);
            Assert.Equal("pack://application:,,,/Skin.Default;component/translations.xml", translations.Path);

            // The application icon the splash and the windows show comes from the skin's own resource.
            AssetRecord icon;
            Assert.True(skin.Assets.Find("Icons/Application", out icon));
            Assert.Equal(AssetType.Binary, icon.AssetType);
            Assert.Equal("pack://application:,,,/Skin.Default;component/Resources/Icons/app_icon.ico", icon.Path);

            // The theme the skin's DefaultTheme names is its own, its definition a XAML resource of the skin.
            TORRILOR.Skinning.Theme.ThemeHeader theme = skin.Themes.Find(h => h.Name == skin.DefaultTheme);
            AssetRecord definition;
            Assert.True(skin.Assets.Find(theme.Identifier, out definition));
            Assert.Equal(AssetType.XAML, definition.AssetType);

            SkinMenu menu = skin.GetValue("MainLobbyMenu", null) as SkinMenu;
            Assert.Equal("http://127.0.0.1:8080/help", menu.Items[0].Link.ToString());
        }
    }
}
