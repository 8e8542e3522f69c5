using System.ComponentModel;
using System.Windows.Markup;
using TORRILOR.Lobby;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// Defines skin element for lobby views
    /// </summary>
    [ContentProperty("Name")]
    [DefaultProperty("Name")]
    public class SkinLobbyView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public  SkinLobbyView()
	    {
            // Name and Text start empty rather than null.
            Name = string.Empty;
            Text = string.Empty;
            Feature = FeatureCode.None;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// label for the game. Can be translated - see Localization.cfg
        /// </summary>    
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Feature
        /// </summary>
        public FeatureCode Feature { get; set; }
    }
}
