using System.Collections.Generic;
using System.Collections.ObjectModel;
using TORRILOR.Model;

namespace TORRILOR.Rewards
{
    /// <summary>
    /// What an info window shows: a title, its layout, whether the rewards navigation shows, and a
    /// list of games (rows the window opens on a double-click) that is filled when the window binds it.
    /// </summary>
    public class InfoWindowViewModel
    {
        private readonly ObservableCollection<GameHeader> m_DynamicItems = new ObservableCollection<GameHeader>();

        /// <summary>
        /// The window's title.
        /// </summary>
        public string WindowTitle { get; set; }

        /// <summary>
        /// True when the window shows the rewards navigation.
        /// </summary>
        public bool ShowRewardsNavigation { get; set; }

        /// <summary>
        /// The window's layout (its background follows it).
        /// </summary>
        public InfoWindowLayout Layout { get; set; }

        /// <summary>
        /// The games the window lists, as last bound by <see cref="BindDynamicItems"/>.
        /// </summary>
        public ObservableCollection<GameHeader> DynamicItems
        {
            get { return m_DynamicItems; }
        }

        /// <summary>
        /// Fills <see cref="DynamicItems"/> afresh from <see cref="GetDynamicItems"/>.
        /// </summary>
        public void BindDynamicItems()
        {
            m_DynamicItems.Clear();
            foreach (GameHeader header in GetDynamicItems())
            {
                m_DynamicItems.Add(header);
            }
        }

        /// <summary>
        /// The games this view lists; none by default.
        /// </summary>
        protected virtual IEnumerable<GameHeader> GetDynamicItems()
        {
            yield break;
        }
    }
}
