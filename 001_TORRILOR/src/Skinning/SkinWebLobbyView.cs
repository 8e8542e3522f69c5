/*
 * Lobby view that adds a Link string, null until set; element content in markup sets Name.
 */
using System.ComponentModel;
using System.Windows.Markup;

namespace TORRILOR.Skinning
{
    [DefaultProperty("Name")]
    [ContentProperty("Name")]
    public class SkinWebLobbyView : SkinLobbyView
    {
        public SkinWebLobbyView()
        {
            Link = null;
        }
        public string Link { get; set; }
    }
}
