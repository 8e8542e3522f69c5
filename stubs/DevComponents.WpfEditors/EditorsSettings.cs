// Stand-in for the third-party editors library's EditorsSettings (missing from the first commit):
// the culture the editors format and parse with.
using System.Globalization;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Settings shared by the editor controls.
    /// </summary>
    public static class EditorsSettings
    {
        private static CultureInfo m_ActiveCulture;

        /// <summary>
        /// Gets or sets the culture the editors use; null means the current culture of the thread.
        /// </summary>
        public static CultureInfo ActiveCulture
        {
            get { return m_ActiveCulture; }
            set { m_ActiveCulture = value; }
        }

        /// <summary>
        /// Returns the culture the editors use: ActiveCulture when set, otherwise the current culture.
        /// </summary>
        public static CultureInfo GetActiveCulture()
        {
            return m_ActiveCulture ?? CultureInfo.CurrentCulture;
        }
    }
}
