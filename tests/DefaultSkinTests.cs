namespace Tests
{
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using PokerClient.UI.LobbyViews;
    using TORRILOR.Game.Assets;
    using TORRILOR.Localization;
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
            TestApplication.InFreshDomain(ReadShippedSkin);
        }

        [Fact]
        public void ShippedSkinTranslatesTheLobbyWindowAndResolvesItsViewLinks()
        {
            TestApplication.InFreshDomain(TranslateLobbyWindow);
        }

        private static SkinDefinition LoadShippedSkin()
        {
            TestApplication.Start();
            return TestApplication.LoadSkin(File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Skin.Default.skin.xaml")));
        }

        /// <summary>
        /// The skin and its translations as the client's InitSkin registers them (the pack address of
        /// the translations read from the file beside the tests), the language the skin names.
        /// </summary>
        private static void TranslateLobbyWindow()
        {
            Skin.Current = LoadShippedSkin();
            string folder = System.AppDomain.CurrentDomain.BaseDirectory;
            TestApplication.AddAsset(new SimpleAssetIDTable(), DefaultTranslator.POKER_CLIENT_DICTIONARY, "translations.xml", File.ReadAllText(Path.Combine(folder, "Skin.Default.translations.xml")));
            LocalizationManager localization = ServiceLocator.Get<LocalizationManager>();
            localization.Register(new DefaultTranslator(DefaultTranslator.POKER_CLIENT_DICTIONARY));
            localization.Language = Skin.Current.DefaultLanguage;

            string window = File.ReadAllText(Path.Combine(folder, "MainLobbyWindow.xaml"));
            MatchCollection ids = Regex.Matches(window, @"(?:Translations\.|TranslationId\.|TranslationBinding )(\w+)");
            Assert.NotEmpty(ids);
            foreach (Match id in ids)
            {
                Assert.False(string.IsNullOrEmpty(Translator.Translate((TranslationId)System.Enum.Parse(typeof(TranslationId), id.Groups[1].Value))), id.Groups[1].Value);
            }

            ResolveViewLinks();
        }

        /// <summary>
        /// MainLobbyWindow.CreateView: a web view's link with the skin's properties resolved. Apart,
        /// so that the client's assembly loads after the skin's XAML was read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ResolveViewLinks()
        {
            foreach (SkinLobbyGame game in ((SkinLobbyGameList)Skin.Current.GetValue("DefaultGameList", null)).Games)
            {
                foreach (SkinWebLobbyView web in game.Views.OfType<SkinWebLobbyView>())
                {
                    Assert.True(new WebLobbyView(Skin.Current.ResolvePropertyValue(web.Link), game.Name).Uri.IsAbsoluteUri, web.Link);
                }
            }
        }

        private static void ReadShippedSkin()
        {
            SkinDefinition skin = LoadShippedSkin();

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
            // The table's Live Support (WebViewUtil.GetUrl) and the login's age line read these.
            Assert.Equal("http://127.0.0.1:8080/LiveSupport", skin.GetValue<string>("URL_" + SkinUrlPropertyNames.LiveSupport, null));
            Assert.False(string.IsNullOrEmpty(skin.GetValue<string>("AgeDisclaimerOperatorName", null)));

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
