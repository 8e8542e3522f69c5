using System;
using System.Diagnostics;

using TORRILOR.Util.Patterns;
using TORRILOR.Service;
using TORRILOR.Model.ORM;

namespace TORRILOR.Model
{
    [DebuggerDisplay( "{Title}" )]
    abstract public class GameHeader : ORMBase
    {
        protected string m_Host;
        protected int m_Port;

        abstract public string Title { get; }
        abstract public ZoneHeader DefaultZone { get; }
        abstract public RegistrationZoneHeader RegistrationZone { get; }

        protected GameHeader() 
        {
           
        }

        /// <summary>
        /// With a non-CXL connection every "cxl" substring is removed from the host, for example
        /// "cxlplay.host" becomes "play.host". Null or empty hosts are returned unchanged.
        /// </summary>
        public string Host
        {
            get
            {
                if(TORRILORApplication.Current.IsNonCXLConnection && !string.IsNullOrEmpty(m_Host))               
                {
                    return m_Host.Replace("cxl", "");
                }
                else
                {
                    return m_Host;
                }
            }
        }

        public int Port { get { return m_Port; } }

        internal void ChangeHostAndPort( string host, int port )
        {
            m_Host = host;
            m_Port = port;
            RaisePropertyChanged("Host"); RaisePropertyChanged("Port");
        }

        public virtual bool IsUserRegistered
        {
            get
            {
                TORRILOR.Lobby.GameLobby gameLobby = ServiceLocator.Get<TORRILOR.Lobby.GameLobby>();
                return ( gameLobby != null ) ? gameLobby.IsRegistered( this ) : false; 
            }
            // The assigned value is ignored. Setting the property only raises a change
            // notification so bindings re-read registration from the lobby.
            set
            {
                RaisePropertyChanged( "IsUserRegistered" );
            }
        }

        public static bool IsGameHeader( IORMEnabled obj ) { return obj is GameHeader; }

        /// <summary>Updates the orm values provided, inherited classes will need to provide correct updates for their additional types.</summary>
        /// <param name="values">The values object into which new values should be placed, or from which current values can be read.</param>
        /// <param name="tx">The current ORM transaction.</param>
        public override void UpdateValues( ORMValueTable values, IORMTransaction tx )
        {
            base.UpdateValues( values, tx );
            ORMHelper.AssignValue( this,"HostName", values, ref m_Host, "Host", /*bound*/ false, /*optional*/ true );

            // "PortNo" takes precedence over "Port". "Port" is read only when "PortNo" is not
            // assigned.
            if( !ORMHelper.AssignValue<int>( this, "PortNo", values, ref m_Port, "Port", /*bound*/ false, /*optional*/ true ) )
            {
                ORMHelper.AssignValue<int>( this, "Port", values, ref m_Port, "Port", /*bound*/ false, /*optional*/ true );
            }
        }

    }
}
