using System;
using System.ComponentModel;
using System.Windows.Markup;
using TORRILOR.Lobby;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// A "Grid View" is SDK's term for building a grid of tables while Flash's term is a "Fixed View" since
    /// a columns and rows are fixed per item in a table. This class is for the Grid View. 
    /// </summary>
    [ContentProperty("Name")]
    [DefaultProperty("Name")]
    public class SkinGridLobbyView : SkinLobbyView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SkinGridLobbyView()
        {
            // A view starts as Unknown until markup sets its Type.
            Type = SkinGridLobbyViewType.Unknown;
        }

        /// <summary>
        /// Lobby Grid View Types
        /// </summary>
        public enum SkinGridLobbyViewType
        {
            /// <summary>
            /// Unknopen Type
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Poker Ring Games
            /// </summary>
            PokerRingGame = 1,
            /// <summary>
            /// Poker Tournaments
            /// </summary>
            PokerTournament = 2,
            /// <summary>
            /// Poker Sit and Go Games
            /// </summary>
            PokerSitAndGo = 3
        }

        /// <summary>
        /// type attribute to identfy this as being a grid lobby or SNG view.
        /// </summary>
        public SkinGridLobbyViewType Type { get; set; }
    }
}
