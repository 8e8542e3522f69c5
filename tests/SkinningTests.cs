namespace Tests
{
    using TORRILOR;
    using TORRILOR.Skinning;
    using Xunit;

    /// <summary>
    /// Skin property values by language, environment and platform (what SkinDefinition's look-ups read).
    /// </summary>
    public class SkinningTests
    {
        [Fact]
        public void LanguageWithoutValueFallsBackToDefaultLanguageButEnvironmentsStayApart()
        {
            SkinPropertyEntry entry = new SkinPropertyEntry();
            entry.Set(SkinLanguage.Default, TORRILOREnvironment.Production, TORRILORPlatform.Desktop, "Hello");
            entry.Set(new SkinLanguage("FR"), TORRILOREnvironment.Production, TORRILORPlatform.Desktop, "Bonjour");

            Assert.Equal("Bonjour", entry.Get(new SkinLanguage("fr"), TORRILOREnvironment.Production, TORRILORPlatform.Desktop));
            Assert.Equal("Hello", entry.Get(new SkinLanguage("de"), TORRILOREnvironment.Production, TORRILORPlatform.Desktop));
            Assert.Null(entry.Get(new SkinLanguage("fr"), TORRILOREnvironment.QA, TORRILORPlatform.Desktop));
            Assert.Equal(new[] { "*", "fr" }, entry.Languages);
        }
    }
}
