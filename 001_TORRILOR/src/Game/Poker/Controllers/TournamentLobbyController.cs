/*
 * Game controller for the tournament lobby that takes its session state from the shared GameLobby
 * and ignores incoming messages.
 */
using TORRILOR;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Patterns;
using TORRILOR.Lobby;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Zones;
namespace TORRILOR.Game.Poker.Controllers
{
    public class TournamentLobbyController : BaseGameController
    {
        public const string CONTROLLER_NAME = "TournamentLobbyController";
        #region Constructors

        public TournamentLobbyController() { }
        #endregion

        #region Public Properties
        public override SessionStateInfo SessionState
        {
            // The state is looked up from the ServiceLocator on each read, not cached.
            get { return ServiceLocator.Get<GameLobby>().SessionState; }
        }
        #endregion
      
        #region IMsg handling

        /// <summary>
        /// Any message routed to this controller is dropped.
        /// </summary>
        protected override void HandleIMsg(IMsgReadable msg) { }
        #endregion

    }
}
