/*
 * Holds a ticket ID and a TSID. The ticket is valid only when the ID is non-empty and the TSID is
 * not -1, which is the value the constructor sets.
 */
using System;

namespace TORRILOR.Model
{
	public class GameTicket
    {
        private string m_TicketID;
        private int m_TSID;

        public GameTicket()
        {
            m_TicketID = String.Empty;
            m_TSID = -1;
        }

        public bool IsValid
        {
            get
            {
                if( (String.IsNullOrEmpty( m_TicketID )) ||
                    (m_TSID == -1))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The setters are internal, so callers outside the assembly can only read these values.
        /// </summary>
        public string TicketID { get { return m_TicketID; } internal set { m_TicketID = value; } }
        public int TSID { get { return m_TSID; } internal set { m_TSID = value; } }
    }
}
