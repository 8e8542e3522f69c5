using TORRILOR.Game;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.View;

namespace TORRILOR.Lobby
{
    /// <summary>
    /// The lobby's Open calls, handed on to the GameManager.
    /// </summary>
    public partial class GameLobby
    {
        /// <summary>Opens a game's view.</summary>
        public IGameView Open(GameHeader header)
        {
            return ServiceLocator.Get<GameManager>().Open(header);
        }

        /// <summary>Opens a game's view with arguments.</summary>
        public IGameView Open(GameHeader header, NamedArgumentList args)
        {
            return ServiceLocator.Get<GameManager>().Open(header, args);
        }

        /// <summary>Opens a zone's view.</summary>
        public IGameView Open(ZoneHeader zoneHeader)
        {
            return ServiceLocator.Get<GameManager>().Open(zoneHeader, NamedArgumentList.Empty);
        }

        /// <summary>Opens a zone's view with arguments.</summary>
        public IGameView Open(ZoneHeader zoneHeader, NamedArgumentList args)
        {
            return ServiceLocator.Get<GameManager>().Open(zoneHeader, args);
        }

        /// <summary>Opens a game's view shown as asked.</summary>
        public IGameView Open(GameHeader header, GameViewShowMode showMode, NamedArgumentList args)
        {
            return ServiceLocator.Get<GameManager>().Open(header, showMode, args);
        }

        /// <summary>Opens a zone's view shown as asked.</summary>
        public IGameView Open(ZoneHeader zoneHeader, GameViewShowMode showMode, NamedArgumentList args)
        {
            return ServiceLocator.Get<GameManager>().Open(zoneHeader.GameHeader, zoneHeader, showMode, args);
        }

    }
}
