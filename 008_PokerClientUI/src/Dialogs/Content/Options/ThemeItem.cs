/*
 * Holds theme data for the options dialog as bindable objects: a category pairs a translated name
 * with its active theme item, and each setter raises a change notification. A theme item keeps a
 * header and a cloned definition, either loaded through the theme manager or copied from an
 * existing definition.
 */
using TORRILOR.Localization;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;

namespace PokerClient.UI.Dialogs.Content.Options
{
    public class ThemeCategory : BindableObject
    {
        private TranslatedText m_Name;
        private ThemeItem m_Item;

        public ThemeCategory(TranslatedText name)
        {
            BindingSyncMode = BindingSyncMode.None;
            Name = name;
        }

        public TranslatedText Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public ThemeItem Active
        {
            get { return m_Item; }
            set
            {
                m_Item = value;
                RaisePropertyChanged("Active");
            }
        }
    }

    public class ThemeItem : BindableObject
    {
        public ThemeHeader ThemeHeader { get; private set; }
        public ThemeDefinition Theme { get; private set; }

        // Loads the theme described by the header and keeps a copy of it.
        public ThemeItem(ThemeHeader header)
        {
            DebugUtil.AssertNotNull(header);
            ThemeHeader = header;
            Theme = ThemeManager.Load(header);
            // Load can return null, and then Theme stays null and nothing is cloned.
            if (Theme != null)
            {
                Theme = (ThemeDefinition)Theme.Clone();
            }
        }

        // This is created when edit themes is in progress to hold a copy of loaded theme
        public ThemeItem(ThemeDefinition theme)
        {
            DebugUtil.AssertNotNull(theme);
            ThemeHeader = (ThemeHeader)theme.Header.Clone();
            Theme = (ThemeDefinition)theme.Clone();
            // The copied definition's header is replaced by the cloned header, so ThemeHeader and
            // Theme.Header are the same object.
            Theme.Header = ThemeHeader;
        }
    }
}
