using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// The skin definition for a non grid view table type. Currently the lobby only defines one of these which is a "cash games" mode
    /// </summary>
    [ContentProperty("Items")]
    [DefaultProperty("Name")]
    public class SkinBasicLobbyView : SkinLobbyView
    {
        private List<SkinBasicLobbyItem> m_Items; 
        /// <summary>
        /// Constructor
        /// </summary>
        public SkinBasicLobbyView()
        {
            // The list is created here because it is the content property; the setter can replace
            // it, including with null.
            m_Items = new List<SkinBasicLobbyItem>();
        }

        /// <summary>
        /// Items
        /// </summary>
        public List<SkinBasicLobbyItem> Items
        {
            get { return m_Items; }
            set { m_Items = value; }
        }
    }
}
