using TORRILOR.Util.Patterns;
using TORRILOR.Net;
using TORRILOR.Util;

using System;
using System.Collections.Generic;
using System.Threading;

namespace TORRILOR.Lobby.Controllers
{
    /// <summary>
    /// Representation of an individual request to the lobby.
    /// Any 'get' style query is a series of lobby requesets.
    /// Any 'post' style lobby action is a series of lobby requests that require authentication.
    /// </summary>
    public class LobbyRequest : DisposableBase, LobbyRequestHandle
    {
        #region Member Variables

        private static int _count = 1;
        private ManualResetEvent _completedResetEvent;
        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Create a request with the specified id and type.
        /// </summary>        
        public LobbyRequest(string idPreFix, LobbyRequestType type)
        {
            lock (typeof(LobbyRequest)) {
                // The shared counter starts at 1 and is pre-incremented, so IDs start at #2, e.g.
                // "#2" or "#[Q]_3" with prefix Q; the lock keeps IDs unique across threads.
                int nCurrentCount = ++_count;
                ReqID = (idPreFix == String.Empty) ? "#" + nCurrentCount : "#[" + idPreFix + "]_" + nCurrentCount;
            }

            ReqType = type;
            _completedResetEvent = new ManualResetEvent(false);

            Response = null;
            AliasList = new List<string>(4);

            LastErrorCode = LobbyErrorCode.Ok;
        } // public LobbyRequest(string idPreFix, LobbyRequestType type)

        protected override void Dispose(bool disposing)
        {
            // Nulling the field makes a second dispose a no-op; Completed returns null afterwards.
            var resetEvent = _completedResetEvent;
            if (resetEvent != null) {
                resetEvent.Close();
                _completedResetEvent = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region LobbyRequestHandle API impl

        /// <summary>
        /// Unique identifier for this request
        /// </summary>
        public string ReqID { get; private set; }

        /// <summary>
        /// The type of this request
        /// </summary>
        public LobbyRequestType ReqType { get; private set; }

        /// <summary>
        /// The time that this request hit the server...
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime LastProgressTime { get; set; }

        /// <summary>
        /// If true, these requests actually time our without response.
        /// Subscription requests override this and set it to false.
        /// </summary>
        public virtual bool AllowTimeout { get { return true; } }

        /// <summary>
        /// Waiting handle to gain aysnc notification of request completion and cooperation.
        /// </summary>
        public WaitHandle Completed { get { return _completedResetEvent; } }

        public bool IsSslCertificateValidationError { get; set; }

        public List<string> AliasList { get; private set; }

        public List<IMsgParameter[]> Response { get; private set; }

        public bool HasResponse
        {
            get { return ((Response != null) && (Response.Count > 0)); }
        }

        public void AddResponse(IMsgParameter[] response)
        {
            if (Response == null) Response = new List<IMsgParameter[]>();
            Response.Add(response);
        }

        public void ClearResponse()
        {
            if (Response != null)
                Response.Clear();
        }

        public object AsyncState { get { return null; } }

        /// <summary>
        /// True when the lobby has responded to the request with either completion or error.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                // A 1 ms wait is used as a non-blocking poll of the completed event.
                return SyncUtil.WaitOne(_completedResetEvent, 1, false);
            }
        }

        /// <summary>
        /// True if the lobby responded to the request with an error.
        /// False after receipt of response code OK, or if no response has been received.
        /// </summary>
        public bool IsError
        {
            // Cancelled counts as an error too, since any code other than Ok does.
            get { return (LastErrorCode != LobbyErrorCode.Ok); }
        }

        public bool IsCanceled
        {
            get { return (LastErrorCode == LobbyErrorCode.Cancelled); }
        }

        public LobbyErrorCode LastErrorCode { get; private set; }
        public LobbyRequestCallback Callback { get; set; }
        public object Tag { get; set; }
        public object Tag2 { get; set; }
        public object Tag3 { get; set; }

        public void Cancel()
        {
            // Cancelling goes through HandleCompletion, so the callback runs and waiters are
            // released.
            LastErrorCode = LobbyErrorCode.Cancelled;
            LastErrorDetails = "Request cancelled";
            HandleCompletion();
        }

        public virtual void HandleCompletion()
        {
            try {
                // The callback runs before the event is set, so waiters see its effects; if it
                // throws, the event is never set.
                if (Callback != null) Callback(this);

                // Do notifications last.
                _completedResetEvent.Set();
            }
            catch (Exception e) {
                Log.Warning(e, null, null);
            }
        }

        public string LastErrorDetails { get; private set; }

        public void HandleError(LobbyErrorCode err, string details)
        {
            LastErrorCode = err;
            LastErrorDetails = details;
            HandleCompletion();
        }

        #endregion
    } // public class LobbyRequest : DisposableBase, LobbyRequestHandle
}
