#pragma warning disable 618

using System.Collections.Generic;
using System.Runtime.Remoting;

using TORRILOR.Util.Patterns;
using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Net;
using TORRILOR.View;
using TORRILOR.Game;
using TORRILOR.Model.ORM;
using TORRILOR.Game.Audio;
using TORRILOR.Lobby;
using TORRILOR.Localization;

using System.Diagnostics.CodeAnalysis;

namespace TORRILOR.Model
{
    /// <summary>
    /// Base for the descriptor of a zone within a game. It owns sessions through ISessionOwner, and
    /// every zone header is bound to one GameHeader for its whole life.
    /// </summary>
    public abstract class ZoneHeader : ORMBase, ISessionOwner, IOwner<Session>
    {
        private GameHeader m_GameHeader;

        public abstract string Title { get; }

        public abstract bool AllowAnonymousUsers { get; }

        /// <summary>
        /// The header must be non-null. Only the debug assert checks it; a null passes silently in
        /// a build without asserts.
        /// </summary>
        public ZoneHeader( GameHeader header )
        {
            DebugUtil.AssertNotNull( header );
            m_GameHeader = header;
        }

        public GameHeader GameHeader { get { return m_GameHeader; } }

        //  NOTE: return false to allow only one at a time (for say registration)
        bool ISessionOwner.AllowMultiple { get { return false; } }

        /// <summary>
        /// Whether or not the zone can open, based on account status, game status, etc.
        /// </summary>
        /// <param name="failedMessage">The reason the zone cannot open, if it cannot.</param>
        /// <returns>True if the account can open the zone; false otherwise.</returns>
        public virtual bool CanOpen( out TranslatedText failedMessage )
        {
            failedMessage = TranslatedText.Empty;
            return true;
        }

        /// <summary>
        /// The session list is looked up on each read. When no SessionManager is registered it
        /// yields null rather than an empty list, so callers must check for null.
        /// </summary>
        IEnumerable<Session> IOwner<Session>.OwnershipList
        {
            get
            {
                SessionManager sessionManager = ServiceLocator.Get<SessionManager>();
                return ( sessionManager != null ) ? sessionManager.Find( this ) : null;
            }
        }

        public void Send_OriginIP()
        {
            
        }
    }
}
