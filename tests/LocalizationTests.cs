namespace Tests
{
    using TORRILOR.Game.Assets;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using Xunit;

    /// <summary>
    /// Translation through LocalizationManager with the "TranslationsXML" asset the DefaultTranslator reads.
    /// </summary>
    [Collection("Application")]
    public class LocalizationTests
    {
        /// <summary>
        /// The import message exists only in English, with %s and %d placeholders.
        /// </summary>
        private const string Dictionary =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<dictionary supportedLanguages=\"en,fr\">\n" +
            "  <resource id=\"WindowTournamentLobby_PrizeLinkLabel\" culture=\"en\" value=\"Prizes\" />\n" +
            "  <resource id=\"WindowTournamentLobby_PrizeLinkLabel\" culture=\"fr\" value=\"Prix\" />\n" +
            "  <resource id=\"PlayerStatsWindow_ImportDlgMsg\" culture=\"en\" value=\"%s imported, %d skipped\" />\n" +
            "</dictionary>\n";

        private static LocalizationManager Start()
        {
            TestApplication.Start();
            TestApplication.AddAsset(new SimpleAssetIDTable(), DefaultTranslator.POKER_CLIENT_DICTIONARY, "translations.xml", Dictionary);
            LocalizationManager manager = ServiceLocator.Get<LocalizationManager>();
            manager.Register(new DefaultTranslator(DefaultTranslator.POKER_CLIENT_DICTIONARY));
            manager.Language = "en";
            return manager;
        }

        [Fact]
        public void SwitchingLanguageChangesTextAndMissingEntriesFallBackToOriginal()
        {
            LocalizationManager manager = Start();
            Assert.Contains("fr", manager.SupportedLanguages);
            Assert.Equal("Prizes", Translator.Translate(TranslationId.WindowTournamentLobby_PrizeLinkLabel));

            // A regional tag settles on its supported language, fr.
            manager.Language = "fr-CA";
            Assert.Equal("fr", manager.Language);
            Assert.Equal("Prix", Translator.Translate(TranslationId.WindowTournamentLobby_PrizeLinkLabel));

            // A language the dictionary does not support keeps the current one.
            manager.Language = "de-AT";
            Assert.Equal("fr", manager.Language);

            // No French entry: the English original the id carries, formatted; no original: empty.
            Assert.Equal("Imported 3 hands. Skipped hands: 1", Translator.Translate(TranslationId.PlayerStatsWindow_ImportDlgMsg, 3, 1));
            Assert.Equal(string.Empty, Translator.Translate(TranslationId.ControlTournamentHeader_Show));
            // Restores English for whatever runs next on the shared application.
            manager.Language = "en";
        }

        [Fact]
        public void LegacyPercentArgumentsAreFormatted()
        {
            Start();
            // %s and %d take the arguments in order, whether a string or an int.
            Assert.Equal("12 imported, 4 skipped", Translator.Translate(TranslationId.PlayerStatsWindow_ImportDlgMsg, "12", 4));
        }
    }
}
