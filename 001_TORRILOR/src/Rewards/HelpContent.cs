using TORRILOR.Localization;

namespace TORRILOR.Rewards
{
    /// <summary>
    /// The introduction of the built-in help (title and text), in the current language.
    /// </summary>
    public class HelpContent
    {
        /// <summary>
        /// The help's title.
        /// </summary>
        public string Title
        {
            get { return Translations.HelpContent_Title; }
        }

        /// <summary>
        /// The introductory text.
        /// </summary>
        public string Intro
        {
            get { return Translations.HelpContent_Intro; }
        }
    }
}
