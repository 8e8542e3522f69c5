using System;

using TORRILOR.Model;
using TORRILOR.Model.ORM;    // for IORMTransaction
using TORRILOR.Net;

namespace TORRILOR.Lobby.Controllers
{
    /// <summary>
    /// Wrapper around LobbyRequest to handle queries for data to 'flobby'
    /// </summary>
    public class LobbyQuery : LobbyRequest
    {
        /// <summary>
        /// "Q" prefixes plain query IDs, e.g. "#[Q]_7".
        /// </summary>
        public LobbyQuery() : this("Q")
        {
        }

        protected LobbyQuery(string viewBase) : base(viewBase,LobbyRequestType.Query)
        {
            this.Path = String.Empty;
            this.Transaction = null;
        }

        public string Path { get; set; }
        public UInt32 SeqNo { get; set; }
        public IORMTransaction Transaction { get; set; }

        public override void HandleCompletion()
        {
            if (Transaction != null)
            {
                // The transaction is ended and nulled first, so it ends once even if completion
                // runs again.
                Transaction.End();
                Transaction = null;
            }

            base.HandleCompletion();
        }
    } // public class LobbyQuery : LobbyRequest

    /// <summary>
    /// Wrapper around LobbyRequest to handle subscriptions to 'flobby' data updates.
    /// This object stays as a singleton and always re-establishes when we connect.
    /// </summary>
    public class LobbySubscription : LobbyQuery
    {
        /// <summary>
        /// "S" prefixes subscription IDs, e.g. "#[S]_8".
        /// </summary>
        public LobbySubscription(bool global) : base("S")
        {
            this.IsGlobal = global;
        }

        /// <summary>
        /// Subscriptions should never timeout...
        /// </summary>
        public override bool AllowTimeout
        {
            get
            {
                // Subscriptions stay pending, so RemoveTimedOutRequests never drops them.
                return false;
            }
        }

        /// Global subscriptions get removed when the lobby connection drops
        public bool IsGlobal { get; private set; }

    }
}
