namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Holds the theme a view shows and reports when that theme, or one of its properties,
    /// changes.
    /// </summary>
    public class ThemeContext
    {
        ThemeDefinition m_Theme;

        /// <summary>
        /// Creates a context with no theme.
        /// </summary>
        public ThemeContext(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Raised after Theme was set to another theme.
        /// </summary>
        public event ThemeChangedEvent ThemeChanged;

        /// <summary>
        /// Raised when a property of the current theme changes.
        /// </summary>
        public event ThemeContextEvent ThemePropertyChanged;

        /// <summary>
        /// Name given at creation.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The theme in use; setting the same instance again raises nothing.
        /// </summary>
        public ThemeDefinition Theme
        {
            get { return m_Theme; }
            set
            {
                if (ReferenceEquals(m_Theme, value))
                {
                    return;
                }

                ThemeDefinition old = m_Theme;
                if (old != null)
                {
                    old.PropertyChanged -= OnThemePropertyChanged;
                }
                m_Theme = value;
                if (value != null)
                {
                    value.PropertyChanged += OnThemePropertyChanged;
                }

                ThemeChangedEvent handler = ThemeChanged;
                if (handler != null)
                {
                    handler(this, new ThemeChangedEventArgs(old, value));
                }
            }
        }

        void OnThemePropertyChanged(ThemeDefinition theme, string propertyName)
        {
            ThemeContextEvent handler = ThemePropertyChanged;
            if (handler != null && ReferenceEquals(theme, m_Theme))
            {
                handler(this, propertyName);
            }
        }
    }
}
