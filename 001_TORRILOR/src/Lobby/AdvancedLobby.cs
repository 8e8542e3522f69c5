/*
 * Defines the value types, the exception hierarchy and the bindable statistics used by the lobby.
 * LoginCredential and SiteIdentification are plain structs, each with an Empty instance whose
 * fields are String.Empty. The exceptions all derive from LobbyException, so one catch covers
 * every lobby error. LobbyStats and LobbyDebugStats raise a property-change notification from
 * every setter.
 */
using System;
using TORRILOR.Service;
using TORRILOR.Util;


namespace TORRILOR.Lobby
{
    /// <summary>
    /// Represents the UserInfo required to login to the old lobby.
    /// </summary>
    public struct LoginCredential
    {

        /// <summary>
        /// The unique association of the user
        /// </summary>
        public String Username;
        /// <summary>
        /// The password 
        /// </summary>
        public String Password;

        public LoginCredential(String user, String pass)
        {
            Username = user;
            Password = pass;
        }

        /// <summary>
        /// Token form: Username is left empty and the token is carried in the Password field, so
        /// Password holds either a password or a token.
        /// </summary>
        public LoginCredential(String security_token)
        {
            Username = String.Empty;
            Password = security_token;
        }

        /// <summary>
        /// Both fields are String.Empty, not null.
        /// </summary>
        public static readonly LoginCredential Empty = new LoginCredential(String.Empty, String.Empty);
    }

    public struct SiteIdentification
    {
        public String SiteID;  //lower_case_gn.tournament_property = <club>
        public String SkinID;  //lower_case_gn.userproperties = <skin>

        public SiteIdentification(String siteid, String skinid)
        {
            SiteID = siteid;
            SkinID = skinid;
        }

        public static readonly SiteIdentification Empty = new SiteIdentification(String.Empty, String.Empty);
    }
    
    /// <summary>
    /// Base of the lobby exceptions below, so catching LobbyException also catches the connection,
    /// login-required and duplicate-login cases.
    /// </summary>
    public class LobbyException : Exception
    {
        public LobbyException(String message) : base(message) {}
    }

    public class LobbyConnectionException : LobbyException
    {
        public LobbyConnectionException(String message) : base(message) { }
    }

    public class LobbyLoginRequiredException : LobbyException
    {
        public LobbyLoginRequiredException(String message) : base(message) { }
    }

    public class LobbyDuplicateLoginException : LobbyException
    {
        public LobbyDuplicateLoginException(String message) : base(message) { }
    }


    public class LobbyStats : BindableObject
    {
        private int m_TotalPlayers;
        private int m_TotalGames;

        /// <summary>
        /// Internal, so instances come only from this assembly; both counters start at zero.
        /// </summary>
        internal LobbyStats()
        {
            m_TotalGames = 0;
            m_TotalPlayers = 0;
        }

        public int TotalPlayers
        {
            get
            {
                return m_TotalPlayers;
            }
            set
            {
                // Raises the notification every time the setter runs, even when the value is
                // unchanged, unlike GameFilterPart.IsEnabled which checks for a real change first.
                m_TotalPlayers = value;
                RaisePropertyChanged("TotalPlayers");
            }
        }

        public int TotalGames
        {
            get
            {
                return m_TotalGames;
            }
            set
            {
                m_TotalGames = value;
                RaisePropertyChanged("TotalGames");
            }
        }
    }

    /// <summary>
    /// Request-traffic counters whose fields keep their zero defaults, because the constructor sets
    /// nothing; each setter notifies on every write.
    /// </summary>
    public class LobbyDebugStats : BindableObject
    {
        private int m_TotalRequestCount;
        private int m_PendingRequestCount;
        private UInt32 m_LastSeqNo;

        public LobbyDebugStats()
        {
        }

        public int TotalRequestCount
        {
            get
            {
                return m_TotalRequestCount;
            }
            set
            {
                m_TotalRequestCount = value;
                RaisePropertyChanged("TotalRequestCount");
            }
        }

        public int PendingRequestCount
        {
            get
            {
                return m_PendingRequestCount;
            }
            set
            {
                m_PendingRequestCount = value;
                RaisePropertyChanged("PendingRequestCount");
            }
        }

        public UInt32 LastSeqNo
        {
            get
            {
                return m_LastSeqNo;
            }
            set
            {
                m_LastSeqNo = value;
                RaisePropertyChanged("LastSeqNo");
            }
        }
    }
}
