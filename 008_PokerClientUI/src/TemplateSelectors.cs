using System.Windows;
using System.Windows.Controls;
using PokerClient.UI.Selectors;

namespace PokerClient.UI
{
    /// <summary>
    /// A collection of all template selectors in Poker.UI.
    /// </summary>
    public static class TemplateSelectors
    {
        #region TableDataTemplateSelector

        /// <summary>
        /// Gets the default chat message data template selector.
        /// </summary>
        public static readonly BasicTableDataTemplateSelector BasicTableDataTemplateSelector = new BasicTableDataTemplateSelector();

        #endregion
    }
}
