// Stand-in for the third-party editors library's FreeTextEntryConversionEventArgs (missing from
// the first commit): data of the event that lets a handler turn typed free text into a value.
using System.Windows;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Provides data for the FreeTextEntryConversion event.
    /// </summary>
    public class FreeTextEntryConversionEventArgs : RoutedEventArgs
    {
        private readonly string m_InputText;

        /// <summary>
        /// Initializes a new instance of the FreeTextEntryConversionEventArgs class.
        /// </summary>
        /// <param name="routedEvent">The event raised.</param>
        /// <param name="inputText">The text the user typed.</param>
        public FreeTextEntryConversionEventArgs(RoutedEvent routedEvent, string inputText)
            : base(routedEvent)
        {
            m_InputText = inputText;
        }

        /// <summary>
        /// Gets the text the user typed.
        /// </summary>
        public string InputText
        {
            get { return m_InputText; }
        }

        /// <summary>
        /// Gets or sets the value the handler made of the text.
        /// </summary>
        public object ValueObject { get; set; }

        /// <summary>
        /// Gets or sets whether the handler converted the text; when false the editor converts it itself.
        /// </summary>
        public bool ValueConverted { get; set; }
    }
}
