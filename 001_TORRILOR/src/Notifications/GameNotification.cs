using System;
using System.Runtime.Serialization;
using TORRILOR.Model;

namespace TORRILOR.Notifications
{
    /// <summary>
    /// A user notification about one game, such as a tournament registration.
    /// </summary>
    [DataContract]
    public class GameNotification : UserNotification
    {
        /// <summary>
        /// What happened to the game.
        /// </summary>
        public enum GameNotificationType
        {
            /// <summary>Nothing in particular.</summary>
            None = 0,
            /// <summary>The user registered for the tournament.</summary>
            TournamentRegistration,
            /// <summary>The user left the tournament.</summary>
            TournamentUnregistration,
            /// <summary>The user was registered with a group, in advance.</summary>
            GroupRegisterAdvanced
        }

        /// <summary>
        /// A notification about header's game.
        /// </summary>
        public GameNotification(GameHeader header, string message)
            : base(message)
        {
            Header = header;
        }

        /// <summary>
        /// The game; it stays on this side of the pipe.
        /// </summary>
        public GameHeader Header { get; private set; }

        /// <summary>
        /// What happened to the game.
        /// </summary>
        [DataMember]
        public GameNotificationType NotificationType { get; set; }
    }
}
