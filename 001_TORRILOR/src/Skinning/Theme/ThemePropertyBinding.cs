using TORRILOR.Util;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// A bindable source for one theme property: Value reads it from the context's theme, and a
    /// change of the theme or of that property raises a change of Value. Subclasses find the
    /// context for their target.
    /// </summary>
    public abstract class ThemePropertyBinding : BindableObject
    {
        /// <summary>
        /// The context the value is read from.
        /// </summary>
        protected ThemeContext m_Context;

        /// <summary>
        /// Creates a binding to the property the id names.
        /// </summary>
        protected ThemePropertyBinding(ThemePropertyId id)
        {
            Id = id;
        }

        /// <summary>
        /// The bound property.
        /// </summary>
        public ThemePropertyId Id { get; private set; }

        /// <summary>
        /// The object whose value is bound.
        /// </summary>
        public abstract object BindingTarget { get; }

        /// <summary>
        /// Finds the context again and raises a change of Value.
        /// </summary>
        public abstract void RelsoveThemeContext();

        /// <summary>
        /// The property's value in the context's theme (which falls back to the skin), else null.
        /// </summary>
        public object Value
        {
            get
            {
                if (m_Context == null)
                {
                    RelsoveThemeContext();
                }
                if (m_Context == null || m_Context.Theme == null || Id == null || string.IsNullOrEmpty(Id.Name))
                {
                    return null;
                }
                return m_Context.Theme.GetValue(Id.Name, null);
            }
        }

        /// <summary>
        /// The context's theme was replaced.
        /// </summary>
        protected void OnContextThemeChanged(ThemeContext sender, ThemeChangedEventArgs e)
        {
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// A property of the context's theme changed; only this binding's property counts.
        /// </summary>
        protected void OnContextThemePropertyChanged(ThemeContext sender, string propertyName)
        {
            if (Id != null && Id.Name.MatchText(propertyName))
            {
                RaisePropertyChanged("Value");
            }
        }
    }
}
