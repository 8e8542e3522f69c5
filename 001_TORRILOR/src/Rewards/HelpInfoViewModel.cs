using TORRILOR.Localization;

namespace TORRILOR.Rewards
{
    /// <summary>
    /// The built-in help shown in an info window: an introduction (<see cref="Static"/>) and the
    /// help topics (<see cref="Static2"/>), in two columns.
    /// </summary>
    public class HelpInfoViewModel : InfoWindowViewModel
    {
        /// <summary>
        /// Creates the help view with the translated help title.
        /// </summary>
        public HelpInfoViewModel()
        {
            WindowTitle = Translations.HelpPage_Header;
            Layout = InfoWindowLayout.TwoColumn;
        }

        /// <summary>
        /// The first column: the introduction.
        /// </summary>
        public HelpContent Static { get; set; }

        /// <summary>
        /// The second column: the topics.
        /// </summary>
        public HelpContent2 Static2 { get; set; }
    }
}
