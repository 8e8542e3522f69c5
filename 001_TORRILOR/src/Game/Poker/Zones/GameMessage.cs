using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Threading;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Zones
{
    /// <summary>
    /// Represents a single game message which can be shown on a user's
    /// display, or used by game rules.  
    /// </summary>
    /// <remarks>
    /// Supports binding to a time-out.
    /// </remarks>
    public class GameMessage : BindableObject
    {
        private string m_ID;
        private string m_Message;
        private TimeOut m_TimeOut;
        private bool m_bShowTimeOut;

        /// <summary>
        /// Message starts as an empty string rather than null, so ToString and appending never see
        /// null text; the time-out is shown by default.
        /// </summary>
        public GameMessage(string id)
        {
            m_ID = id;
            m_bShowTimeOut = true;
            m_Message = string.Empty;
        }

        public string ID
        {
            get { return m_ID; }
        }

        public string Message
        {
            get { return m_Message; }
            set
            {
                // Admittedly a lot of overhead -- need to run a compare.
                RaisePropertyIFChanged<string>(ref m_Message, value, "Message");
            }
        }

        public bool ShowTimeOut
        {
            get { return m_bShowTimeOut; }
            set
            {
                if (m_bShowTimeOut != value)
                {
                    m_bShowTimeOut = value;
                    RaisePropertyChanged("ShowTimeOut");
                }
            }
        }

        /// <summary>
        /// Null means the message never expires; the manager replaces or clears this when the
        /// message is re-added.
        /// </summary>
        public TimeOut TimeOut
        {
            get { return m_TimeOut; }
            set
            {
                // Compares references only, so mutating the same TimeOut's Value raises no change
                // notification.
                if (m_TimeOut != value)
                {
                    m_TimeOut = value;
                    RaisePropertyChanged("TimeOut");
                }
            }

        }

        /// <summary>
        /// A null time-out formats as an empty field between the commas.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2}",
                m_ID, m_TimeOut, m_Message);
        }
    }
}
