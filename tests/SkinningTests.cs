/*
 * Loads an inline skin definition through the test application and checks its property lookups and
 * theme searches. Each test runs in a fresh application domain, so the static Skin.Current and
 * ThemeManager state it sets stays out of other tests. Property values are chosen by language and
 * environment, and fall back to the entry that names neither. Placeholders in brackets are
 * replaced by other properties or skin attributes, or by a question-mark form when the name is
 * unknown.
 */
namespace Tests
{
    using System.Collections.Generic;
    using TORRILOR;
    using TORRILOR.Skinning;
    using TORRILOR.Skinning.Theme;
    using Xunit;

    /// <summary>
    /// A skin file loaded through the asset manager and Skin.Load, and the themes it and a locator name.
    /// </summary>
    [Collection("Application")]
    public class SkinFileTests
    {
        /// <summary>
        /// Greeting has a French variant and LobbyHost has a QA variant. Welcome refers to a
        /// property, a skin attribute, the site id in upper case, and a name that nothing defines.
        /// </summary>
        private const string SkinXaml =
            "<SkinDefinition xmlns=\"clr-namespace:TORRILOR.Skinning;assembly=TORRILOR\"\n" +
            "    xmlns:t=\"clr-namespace:TORRILOR.Skinning.Theme;assembly=TORRILOR\"\n" +
            "    Name=\"Test\" SiteID=\"42\" SkinID=\"TST\" ApplicationTitle=\"Test Poker\" DefaultTheme=\"Green Felt\">\n" +
            "  <SkinDefinition.Properties>\n" +
            "    <SkinProperty Name=\"Greeting\" Value=\"Hello\" />\n" +
            "    <SkinProperty Name=\"Greeting\" Language=\"fr\" Value=\"Bonjour\" />\n" +
            "    <SkinProperty Name=\"LobbyHost\" Value=\"lobby.example\" />\n" +
            "    <SkinProperty Name=\"LobbyHost\" Environment=\"QA\" Value=\"qa-lobby.example\" />\n" +
            "    <SkinProperty Name=\"Welcome\" Value=\"[$Greeting] from [$ApplicationTitle] ([$SITEID]) [$Nothing]\" />\n" +
            "  </SkinDefinition.Properties>\n" +
            "  <SkinDefinition.Themes>\n" +
            "    <t:ThemeHeader Identifier=\"Themes/Green.xaml\" Name=\"Green Felt\" />\n" +
            "    <t:ThemeHeader Identifier=\"Themes/Blue.xaml\" Name=\"Blue Felt\" />\n" +
            "  </SkinDefinition.Themes>\n" +
            "</SkinDefinition>\n";

        /// <summary>
        /// A locator that adds one theme the skin does not list, for the name lookup.
        /// </summary>
        private sealed class Locator : IThemeLocator
        {
            public List<ThemeHeader> GetAll()
            {
                return new List<ThemeHeader> { new ThemeHeader { Identifier = "custom:1", Name = "My Theme" } };
            }
        }

        private static SkinDefinition LoadSkin(params string[] args)
        {
            // Arguments such as Environment=QA go to the application start, which sets the
            // environment that GetValue uses when none is given.
            TestApplication.Start(args);
            Skin.Current = TestApplication.LoadSkin(SkinXaml);
            return Skin.Current;
        }

        [Fact]
        public void SkinFileGivesPerLanguageAndPerEnvironmentValuesAndSubstitutes()
        {
            TestApplication.InFreshDomain(ReadSkinValues);
        }

        [Fact]
        public void ThemesAreFoundByIdentifierAndByNameInTheSkinAndTheLocators()
        {
            TestApplication.InFreshDomain(FindThemes);
        }

        private static void ReadSkinValues()
        {
            SkinDefinition skin = LoadSkin("Environment=QA");

            Assert.Equal("42", skin.SiteID);
            Assert.Equal("Bonjour", skin.GetValue("Greeting", new SkinLanguage("fr"), TORRILOREnvironment.QA, TORRILORPlatform.Desktop, null));
            // There is no German entry, so the value without a language is used.
            Assert.Equal("Hello", skin.GetValue("Greeting", new SkinLanguage("de"), TORRILOREnvironment.QA, TORRILORPlatform.Desktop, null));
            // With no environment given, the lookup takes QA from the Environment=QA start
            // argument. Naming Production explicitly gives the plain value instead.
            Assert.Equal("qa-lobby.example", skin.GetValue<string>("LobbyHost", "none"));
            Assert.Equal("lobby.example", skin.GetValue<string>("LobbyHost", TORRILOREnvironment.Production, "none"));
            Assert.Equal("none", skin.GetValue<string>("Missing", "none"));
            // The unknown placeholder [$Nothing] comes out as [?Nothing]. The others become Hello,
            // the ApplicationTitle attribute and the site id 42.
            Assert.Equal("Hello from Test Poker (42) [?Nothing]", skin.GetValue("Welcome", new SkinLanguage("de"), TORRILOREnvironment.QA, TORRILORPlatform.Desktop, null));
        }

        private static void FindThemes()
        {
            LoadSkin();
            ThemeManager.AddLocator(new Locator());

            // Identifier lookup ignores case: themes/blue.xaml finds Themes/Blue.xaml.
            Assert.Equal("Blue Felt", ThemeManager.FindByIdentifier("themes/blue.xaml").Name);
            Assert.Equal("Themes/Green.xaml", ThemeManager.FindByName(Skin.Current.DefaultTheme).Identifier);
            // Name lookup also ignores case and searches the added locator. A name that is found
            // nowhere gives null.
            Assert.Equal("custom:1", ThemeManager.FindByName("my theme").Identifier);
            Assert.Null(ThemeManager.FindByName("Red Felt"));
        }
    }
}
