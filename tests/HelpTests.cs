/*
 * Checks that the help info view model takes its window title and topic list from the registered
 * English translations. The test starts the test application, adds a translation dictionary as an
 * asset, registers a translator for that asset and selects English. It then builds the view model
 * as the client does and binds it. The topics are expected in their numbered order, and a topic
 * whose heading translates to an empty string is left out along with its text.
 */
namespace Tests
{
    using System.Linq;
    using TORRILOR.Game.Assets;
    using TORRILOR.Localization;
    using TORRILOR.Rewards;
    using TORRILOR.Service;
    using Xunit;

    /// <summary>
    /// The built-in help the client shows in an info window when the skin has no help page
    /// (DefaultCommandHandlers' DisplayHelp): its title and topics come from the translations.
    /// </summary>
    [Collection("Application")]
    public class HelpTests
    {
        /// <summary>
        /// There are three numbered topics. The third has an empty heading but a non-empty text, so
        /// the test can tell that a topic is dropped because of its heading, not its text.
        /// </summary>
        private const string Dictionary =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<dictionary supportedLanguages=\"en\">\n" +
            "  <resource id=\"HelpPage_Header\" culture=\"en\" value=\"Help\" />\n" +
            "  <resource id=\"HelpContent_1Heading\" culture=\"en\" value=\"Seating\" />\n" +
            "  <resource id=\"HelpContent_1Text\" culture=\"en\" value=\"Pick a free seat.\" />\n" +
            "  <resource id=\"HelpContent_2Heading\" culture=\"en\" value=\"Cashier\" />\n" +
            "  <resource id=\"HelpContent_2Text\" culture=\"en\" value=\"Deposit from the lobby.\" />\n" +
            "  <resource id=\"HelpContent_3Heading\" culture=\"en\" value=\"\" />\n" +
            "  <resource id=\"HelpContent_3Text\" culture=\"en\" value=\"Unused text\" />\n" +
            "</dictionary>\n";

        [Fact]
        public void HelpViewShowsTranslatedTopicsInOrderAndSkipsTopicsWithoutHeading()
        {
            TestApplication.Start();
            // The asset is added under the same id the translator is built with, so the translator
            // registered next reads this XML.
            TestApplication.AddAsset(new SimpleAssetIDTable(), DefaultTranslator.POKER_CLIENT_DICTIONARY, "translations.xml", Dictionary);
            LocalizationManager manager = ServiceLocator.Get<LocalizationManager>();
            manager.Register(new DefaultTranslator(DefaultTranslator.POKER_CLIENT_DICTIONARY));
            manager.Language = "en";

            // As the client builds it, and as the info window binds it.
            HelpInfoViewModel help = new HelpInfoViewModel();
            // Both content parts are set before BindDynamicItems is called, and the topics are
            // read back from Static2.
            help.Static = new HelpContent();
            help.Static2 = new HelpContent2();
            help.BindDynamicItems();

            Assert.Equal("Help", help.WindowTitle);
            // With this dictionary, binding leaves DynamicItems empty, so the topics are checked
            // on Static2 instead.
            Assert.Empty(help.DynamicItems);
            var topics = help.Static2.Topics;
            Assert.Equal("Seating", topics[0].Key);
            Assert.Equal("Pick a free seat.", topics[0].Value);
            Assert.Equal("Cashier", topics[1].Key);
            // Topic 3 has an empty heading, so neither its text nor an empty key may appear among
            // the topics.
            Assert.DoesNotContain(topics, t => t.Value == "Unused text" || string.IsNullOrEmpty(t.Key));
        }
    }
}
