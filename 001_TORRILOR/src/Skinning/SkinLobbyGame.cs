using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using TORRILOR.Lobby;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// defintion for an instance of a game that will appear in the lobby.
    /// </summary>
    [ContentProperty("Views")]
    [DefaultProperty("Views")]
    public class SkinLobbyGame
    {
        /// <summary>
        /// skin lobby game constructor
        /// </summary>
        public SkinLobbyGame()
        {
            // Defaults every string to empty rather than null. ExcludeCountries and AllowCountries
            // still start as null.
            Name = string.Empty;
            Text = string.Empty;
            IconPath = string.Empty;
            SelectedIconPath = string.Empty;
            // The list is created here because it is the content property, so child elements in
            // markup are added to it.
            Views = new List<SkinLobbyView>();
            Feature = FeatureCode.None;
        }
        /// <summary>
        /// name of this game. Avaiable in localization scripts as "LOBBY.Game.Name.<!GAMEID>."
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
        /// relative path to image that will be used for this game's icon
        /// </summary>
        public string IconPath { get; set; }

        /// <summary>
        /// relative path to image that will be used for this game's icon when it is selected
        /// </summary>
        public string SelectedIconPath { get; set; }

        /// <summary>
        ///  Views
        /// </summary>
        public List<SkinLobbyView> Views { get; set; }

        /// <summary>
        /// FeatureCode
        /// </summary>
        public FeatureCode Feature { get; set; }

       
        /// <summary>
        /// Excludes Countries
        /// </summary>
        public string ExcludeCountries { get; set; }
        /// <summary>
        /// Allows Countries
        /// </summary>
        public string AllowCountries { get; set; }
    }
}
