using TORRILOR.Model;
using TORRILOR.Net;

namespace TORRILOR.Lobby.Controllers
{
    /// <summary>
    /// Represents table registration request on the server.
    /// </summary>
    public class RegistrationRecord
    {
        /// <summary>
        /// Tracks one table registration: its game header, the request sent for it and the session
        /// ID set once it completes.
        /// </summary>
        public RegistrationRecord(GameHeader hdr)
        {
            this.GameHeader = hdr;
        }

        public GameHeader GameHeader { get; private set; }

        /// <summary>
        /// Once the registration request is completed, the sessionID of the registering table
        /// is stored here.
        /// </summary>
        public SessionID RegisteredSessionID { get; set; }

        /// <summary>
        /// The resulting request for the table registration.
        /// </summary>
        public LobbyRequest PendingRequest { get; set; }
    } // public class RegistrationRecord
}
