/*
 * Tests translation through LocalizationManager. Each test starts the application and registers
 * the inline dictionary as the translations asset. It then registers a DefaultTranslator for that
 * asset id and selects English. The tests switch languages and compare Translator.Translate
 * output, including fallback to the id's own English text and formatting of percent-style
 * arguments.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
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
        /// Only the prize label has both an en and an fr entry. The import message has only an
        /// English entry, written with %s and %d placeholders.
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
            // The asset is added under the dictionary id before the DefaultTranslator for that id
            // is registered. The language is set last.
            TestApplication.AddAsset(new SimpleAssetIDTable(), DefaultTranslator.POKER_CLIENT_DICTIONARY, "translations.xml", Dictionary);
            LocalizationManager manager = ServiceLocator.Get<LocalizationManager>();
            manager.Register(new DefaultTranslator(DefaultTranslator.POKER_CLIENT_DICTIONARY));
            manager.Language = "en";
            return manager;
        }

        /// <summary>
        /// Subscribes a lambda whose closure only the subscription holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FollowLanguage(LocalizationManager manager, List<string> seen)
        {
            manager.LanguageChanged += (sender, e) => seen.Add(manager.Language);
        }

        [Fact]
        public void SwitchingLanguageChangesTextAndMissingEntriesFallBackToOriginal()
        {
            LocalizationManager manager = Start();
            Assert.Contains("fr", manager.SupportedLanguages);
            Assert.Equal("Prizes", Translator.Translate(TranslationId.WindowTournamentLobby_PrizeLinkLabel));
            var seen = new List<string>();
            FollowLanguage(manager, seen);
            // Forcing a collection after subscribing tests whether the handler survives when only
            // the manager refers to it. The seen list must still receive "fr".
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // "fr-CA" resolves to the supported "fr", and the change raises LanguageChanged
            // exactly once.
            manager.Language = "fr-CA";
            Assert.Equal("fr", manager.Language);
            Assert.Equal(new[] { "fr" }, seen);
            Assert.Equal("Prix", Translator.Translate(TranslationId.WindowTournamentLobby_PrizeLinkLabel));

            // A language the dictionary does not support keeps the current one.
            manager.Language = "de-AT";
            Assert.Equal("fr", manager.Language);

            // No French entry: the English original the id carries, formatted; no original: empty.
            Assert.Equal("Imported 3 hands. Skipped hands: 1", Translator.Translate(TranslationId.PlayerStatsWindow_ImportDlgMsg, 3, 1));
            Assert.Equal(string.Empty, Translator.Translate(TranslationId.ControlTournamentHeader_Show));
            manager.Language = "en";
        }

        [Fact]
        public void LegacyPercentArgumentsAreFormatted()
        {
            Start();
            // The string "12" fills %s and the integer 4 fills %d in the English dictionary entry.
            Assert.Equal("12 imported, 4 skipped", Translator.Translate(TranslationId.PlayerStatsWindow_ImportDlgMsg, "12", 4));
        }
    }
}
