using System.Windows.Controls;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Base of the player note label controls; they share one event source for label changes.
    /// </summary>
    public class BaseUserLabelCtrl : UserControl
    {
        private static readonly EventHost m_EventSource = new EventHost();

        /// <summary>
        /// Gets the element on which label changes are raised and heard.
        /// </summary>
        public static EventHost EventSource
        {
            get { return m_EventSource; }
        }
    }
}
