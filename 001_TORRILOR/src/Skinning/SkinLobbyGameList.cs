using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// The skin defintion in the lobby.setup.lim for the lobby game list diaplyed in the lobby
    /// </summary>
    [ContentProperty("Games")]
    [DefaultProperty("Games")]
    public class SkinLobbyGameList
    {
        /// <summary>
        /// constructor
        /// </summary>
        public SkinLobbyGameList()
        {
            // The list is created here so markup children can be added to it.
            Games = new List<SkinLobbyGame>();
        }
        /// <summary>
        /// Games
        /// </summary>
        public List<SkinLobbyGame> Games { get; set; }
    }
}
