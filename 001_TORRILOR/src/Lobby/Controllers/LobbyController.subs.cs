using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TORRILOR.Net;
using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Lobby.Controllers
{
    /// <summary>
    /// Tracks request throttling, the send queue, in-flight requests and subscriptions for one
    /// lobby host; every collection is touched only under m_Lock.
    /// </summary>
    internal class RequestAccountant
    {
        private const int MAX_PENDING_REQUESTS = 12;        // Arbitrary limit on `queued' requests, not `active' !!
        private const int DEFAULT_FREQ_LIMIT_MS = 555;      // Prevent two of the same request type within one half second
        private const int DEFAULT_REQ_TIMEOUT = 20 * 1000;  // 20 seconds with no response = will abort the `client-side' request
        /// <summary>
        /// Stores outstanding requests, their limits, and provides a lock for outstanding requests.
        /// Used to prevent issuing the same request to the server too often.
        /// </summary>
        private SyncLock m_Lock;
        private ILogChannelHost m_Lobby;
        private Dictionary<LobbyRequestType, RequestLimit> m_RequestLimits;
        private Dictionary<LobbyRequestType, RequestStats> m_RequestStats;
        private List<QueryLimit> m_QueryLimits;
        private Dictionary<string, RequestStats> m_QueryStats;
        /// <summary>
        /// New entries go to the front and SendNextRequest takes from the back, so queued requests
        /// leave in the order they arrived.
        /// </summary>
        private LinkedList<QueuedRequest> m_QueuedRequests; // If we're not connected to the lobby this needs to allow multiple sends (like when logging in)
        /// <summary>
        /// Keyed by request ID and also by every alias, so one request can appear under several
        /// keys; the count is of keys, not distinct requests.
        /// </summary>
        private Dictionary<string, LobbyRequest> m_PendingRequests;
        private Dictionary<string, LobbyRequest> m_Subscriptions;

        public RequestAccountant(ILogChannelHost lobby)
        {
            m_Lock = new SyncLock("RequestAccountant Lock");
            m_Lobby = lobby;
            m_RequestLimits = new Dictionary<LobbyRequestType, RequestLimit>(256);
            m_RequestStats = new Dictionary<LobbyRequestType, RequestStats>(256);
            m_QueryLimits = new List<QueryLimit>(256);
            m_QueryStats = new Dictionary<string, RequestStats>(512, StringComparer.Ordinal); // Case-sensitive
            m_QueuedRequests = new LinkedList<QueuedRequest>();
            m_PendingRequests = new Dictionary<string, LobbyRequest>(32, StringComparer.Ordinal); // Case-sensitive
            m_Subscriptions = new Dictionary<string, LobbyRequest>(8, StringComparer.Ordinal);
        }

        /// <summary>
        /// Define limits on the runtime frequency and maximum amount of an specific type of request.
        /// </summary>
        /// <param name="type">Request type.</param>
        /// <param name="maxConcurrent">How many requests can be active at once. This is checked on the client <i>and</i> the server.</param>
        /// <param name="maxFrequency">How long to wait, in MS from when the last request to close before allowing this request, frequencies per second.</param>
        public void DefineLimit(LobbyRequestType type, int maxConcurrent, TimeSpan maxFrequency)
        {
            using (m_Lock.SafeEnter())
            {
                // Dictionary.Add throws if the same type is defined twice.
                m_RequestLimits.Add(type, new RequestLimit() { MaxConcurrent = maxConcurrent, MaxFrequency = maxFrequency });
            }
        }

        /// <summary>
        /// Define limits on the runtime frequency and maximum amount of a query made with a path that matches a pattern.
        /// </summary>
        /// <param name="pathMatch">Pattern to match query path against.</param>
        /// <param name="maxConcurrent">How many requests can be active at once. This is checked on the client and the server.</param>
        /// <param name="maxFrequency">How long to wait, in MS from when the last request to close before allowing this request, frequencies per second.</param>
        public void DefineQueryLimit(Regex pathMatch, int maxConcurrent, TimeSpan maxFrequency)
        {
            using (m_Lock.SafeEnter())
            {
                // Order matters: GetQueryLimits uses the first pattern that matches, so more
                // specific patterns must be defined before broader ones.
                m_QueryLimits.Add(new QueryLimit() { PathMatch = pathMatch, MaxConcurrent = maxConcurrent, MaxFrequency = maxFrequency });
            }
        }

        /// <summary>
        /// How many requests are pending a response from the server?
        /// </summary>
        public int PendingRequestCount
        {
            get
            {
                using (m_Lock.SafeEnter())
                {
                    return m_PendingRequests.Count;
                }
            }
        }

        /// <summary>
        /// How many requests are pending to be sent to the server?
        /// </summary>
        public int QueuedRequestCount
        {
            get
            {
                using (m_Lock.SafeEnter())
                {
                    return m_QueuedRequests.Count;
                }
            }
        }

        /// <summary>
        /// Looks up the limitations on a request with the given request info
        /// and checks to see if a new request is allowed at the present time.
        /// If the limit has been reached then the pending request of the given
        /// type is returned.
        /// </summary>
        /// <param name="type">Request Type</param>
        /// <param name="pending">The pending request of the same type or null if none exists</param>
        /// <returns>Returns true if a new request of the given type can be sent, otherwise false
        /// and a reference to an existing pending request of the same type is returned.</returns>
        public bool CheckLimits(LobbyRequestType type, out LobbyRequest pending)
        {
            using (m_Lock.SafeEnter())
            {
                pending = null;

                RequestLimit limit = null;
                RequestStats stats = null;

                //First, if we can't locate any of the information, allow the 
                //creation of the request to be sent, no limits to respect.
                if (!GetRequestLimits(type, out limit) || !GetRequestStats(type, out stats))
                    return true;

                // Handed out even when this method returns true, so the caller may get the last
                // active request alongside permission to send.
                pending = stats.LastActiveRequest;

                //Check the current amount of active requests, if we've exceeded or hit
                //the concurrent amount then we return false, we cannot make another request.
                if (stats.Active >= limit.MaxConcurrent)
                    return false;

                // While requests are active, spacing counts from the newest start; once all have
                // finished, it counts from the last end. A type whose stats were never created
                // sees DateTime.MinValue here and passes both time checks.
                DateTime lastRequestTime = stats.Active > 0 ? stats.LastStartTime : stats.LastEndTime;

                // one half second limit on requests to prevent app bugs
                if (lastRequestTime + TimeSpan.FromMilliseconds(DEFAULT_FREQ_LIMIT_MS) > DateTime.Now)
                {
                    return false;
                }

                //Check the current request stats elapsed time versus the limit for the request
                //if the time has expired then we allow the creation request to be sent.
                if (lastRequestTime + limit.MaxFrequency > DateTime.Now)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Looks up the limitations on a query request with the given path
        /// and checks to see if a new request is allowed at the present time.
        /// If the limit has been reached then the pending request of the given
        /// type is returned.
        /// 
        /// This used specifically for routed queries.
        /// </summary>
        /// <param name="path">Path of Query</param>
        /// <param name="pending">The pending request of the same type or null if none exists</param>
        /// <returns>Returns true if a new request of the given type can be sent, otherwise false
        /// and a reference to an existing pending request of the same type is returned.</returns>
        public bool CheckQueryLimits(string path, out LobbyQuery pending)
        {
            using (m_Lock.SafeEnter())
            {
                pending = null;

                QueryLimit limit = null;
                RequestStats stats = null;

                //First, if we can't locate any of the information, allow the 
                //creation of the request to be sent, no limits to respect.
                if (!GetQueryLimits(path, out limit) || !GetQueryStats(path, out stats))
                    return true;

                pending = stats.LastActiveRequest as LobbyQuery;

                //Check the current amount of active requests, if we've exceeded or hit
                //the concurrent amount then we return false, we cannot make another request.
                if (stats.Active >= limit.MaxConcurrent)
                    return false;

                DateTime lastRequestTime = stats.Active > 0 ? stats.LastStartTime : stats.LastEndTime;

                //Check the current request stats elapsed time versus the limit for the request,
                //along with the one half second limit on requests to prevent app bugs.
                if (lastRequestTime + limit.MaxFrequency > DateTime.Now || lastRequestTime + TimeSpan.FromMilliseconds(DEFAULT_FREQ_LIMIT_MS) > DateTime.Now)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Add a lobby subscription to our list
        /// </summary>
        /// <param name="subscription">the subscription to add</param>
        public void AddSubscription(LobbySubscription subscription)
        {
            using (m_Lock.SafeEnter())
            {
                // Add throws on a duplicate ReqID, so the same subscription can't be added twice
                // without removing it first.
                m_Subscriptions.Add(subscription.ReqID, subscription);
            }
        }

        /// <summary>
        /// Remove an existing lobby subscription from our list
        /// </summary>
        /// <param name="subscription">the previously added subscription to remove</param>
        public void RemoveSubscription(LobbySubscription subscription)
        {
            using (m_Lock.SafeEnter())
            {
                m_Subscriptions.Remove(subscription.ReqID);
            }
        }

        /// <summary>
        /// Only should be called locally to remove subscriptions. Doesn't need to be remotable.
        /// </summary>
        /// <param name="predicate"></param>
        public void RemoveSubscriptions(Predicate<LobbySubscription> predicate)
        {
            using (m_Lock.SafeEnter())
            {
                // IDs are gathered first because removing entries while enumerating the dictionary
                // would throw.
                List<string> idsToRemove = new List<string>();
                foreach (LobbySubscription req in m_Subscriptions.Values)
                {
                    if (predicate(req))
                    {
                        idsToRemove.Add(req.ReqID);
                    }
                }

                foreach (string id in idsToRemove)
                {
                    m_Subscriptions.Remove(id);
                }
            }
        }

        /// <summary>
        /// Returns all lobby subscriptions we have made
        /// </summary>
        /// <returns>all the (alive) lobby subscriptions</returns>
        public LobbySubscription[] GetAllSubscriptions()
        {
            using (m_Lock.SafeEnter())
            {
                LobbySubscription[] subscriptions = new LobbySubscription[m_Subscriptions.Count];
                m_Subscriptions.Values.CopyTo(subscriptions, 0);
                return subscriptions;
            }
        }

        /// <summary>
        /// Queue the given request and message to be sent after the pending
        /// request for the given type has completed.
        /// </summary>
        /// <param name="request">Pending request info</param>
        /// <param name="msg">Message to send</param>
        /// <param name="session">The lobby session we need to query</param>        
        public void QueueRequest(LobbyRequest request, IMsgWriteable msg, Session session)
        {
            DebugUtil.AssertNotNull(request);
            DebugUtil.AssertNotNull(msg);
            DebugUtil.AssertNotNull(session);
            using (m_Lock.SafeEnter())
            {
                // Once anything is queued, every later request queues too, so nothing jumps ahead
                // of waiting requests. Pending requests are counted by key, aliases included, and
                // queuing starts only above 12.
                bool queue = (m_QueuedRequests.Count > 0 || m_PendingRequests.Count > MAX_PENDING_REQUESTS);

                // no queuing for the login request, goes out immediately
                // queuing a table join causes servers to sometimes have the request
                // from the last client show up for this client, causing a client crash
                // table join now also sent out immediately
                switch (request.ReqType)
                {
                    case LobbyRequestType.LoginUser:
                    case LobbyRequestType.JoinRingTable:
                    case LobbyRequestType.JoinTournamentTable:
                        queue = false;
                        break;
                }

                // some extra robustness for if we aren't connected to the lobby when we try and send
                if (!session.IsConnected | queue)
                {
                    m_QueuedRequests.AddFirst(new QueuedRequest(request, msg));
                }
                else
                {
                    // we send off the message here rather than just queuing like above since there will be
                    // times where we want to send more than one request at once....still exhibit some control
                    // here...not too much...ideally we'd never have to queue, but part of robustness...
                    session.Send(msg);

                    // Timestamps are set before the request enters the pending set because the
                    // timeout sweep measures from LastProgressTime.
                    request.StartTime = request.LastProgressTime = DateTime.Now;
                    // Throws if the ReqID, or an alias under that key, is already pending.
                    m_PendingRequests.Add(request.ReqID, request);
                }

                // Stats count a request from the moment it is accepted, whether queued or sent,
                // which is what makes CheckLimits see it as active.
                IncrementPending(request.ReqType, request);

                // Each call drains at most one queued request, and only when the queue holds fewer
                // than 12 entries.
                if (m_QueuedRequests.Count < MAX_PENDING_REQUESTS)
                {
                    SendNextRequest(session);
                }
            }
        }

        /// <summary>
        /// Sends the next queued message request.
        /// </summary>
        /// <param name="session">The lobby session we need to query</param>        
        public void SendNextRequest(Session session)
        {
            DebugUtil.AssertNotNull(session);
            using (m_Lock.SafeEnter())
            {
                if (m_QueuedRequests.Count > 0)
                {
                    // we should always be connected if queue is used..
                    // ..but be extra safe and bail if we are not...the queue will be processed when we
                    // re-establish connection to server
                    if (!session.IsConnected) return;

                    QueuedRequest requestToProcess = m_QueuedRequests.Last.Value;
                    m_QueuedRequests.RemoveLast();

                    if (requestToProcess != null)
                    {
                        session.Send(requestToProcess.Msg);

                        requestToProcess.Request.StartTime = requestToProcess.Request.LastProgressTime = DateTime.Now;
                        m_PendingRequests.Add(requestToProcess.Request.ReqID, requestToProcess.Request);
                    }
                }
            }
        }

        /// <summary>
        /// Removes any request that used a query that has timed out to allow other requests to be sent.
        /// </summary>
        public void RemoveTimedOutRequests()
        {
            using (m_Lock.SafeEnter())
            {
                List<LobbyRequest> timedOut = new List<LobbyRequest>();
                foreach (string reqId in m_PendingRequests.Keys)
                {
                    LobbyRequest req = m_PendingRequests[reqId];
                    if (req.AllowTimeout)
                    {
                        // Measured from the last progress, not the start, so a request that keeps
                        // reporting progress through UpdateRequestProgress never times out.
                        // Example: progress at 10:00:00 times out after 10:00:20.
                        if ((DateTime.Now - req.LastProgressTime).TotalMilliseconds > DEFAULT_REQ_TIMEOUT)
                        {
                            timedOut.Add(req);
                        }
                    }
                }

                // Collected first, because RemovePendingRequest edits m_PendingRequests, which
                // can't change while its keys are being enumerated.
                foreach (LobbyRequest req in timedOut)
                {
                    // Removed before HandleError so the error handler can't find it still pending,
                    // and its stats are released first.
                    RemovePendingRequest(req);
                    req.HandleError(LobbyErrorCode.Timeout, "Client side timeout");
                    m_Lobby.LogChannel.Warning(string.Format("Client side timeout - {0} {1}", req.ReqType, req.ReqID), null);
                }
            }
        }

        /// <summary>
        /// Removes the given request from the set of pending requests,
        /// preventing further responses to be forwarded to this caller.
        /// </summary>
        /// <param name="request">The request to remove</param>
        public void RemovePendingRequest(LobbyRequest request)
        {
            using (m_Lock.SafeEnter())
            {
                //NOTE: This is an important bit of logic, the decrement function is called 
                //if and only if the request was actually removed..
                int removalCount = 0;

                // A request can sit under its own ID and several aliases; it is counted down only
                // once, however many keys go.
                if (m_PendingRequests.Remove(request.ReqID))
                    removalCount++;

                foreach (string alias in request.AliasList)
                {
                    if (m_PendingRequests.Remove(alias))
                        removalCount++;
                }

                if (removalCount > 0)
                    DecrementPending(request.ReqType, request);
            }
        }

        /// <summary>
        /// Cancels all the pending requests in the queues and processing,
        /// this particular event is needed if we've disconnected from the
        /// the server and can't process the requests.
        /// </summary>
        public void CancelPendingRequests()
        {
            using (m_Lock.SafeEnter())
            {
                // Stats are wiped as well, so every throttle and active count starts from zero
                // after a disconnect. Query limit definitions are kept.
                foreach (LobbyRequest req in m_PendingRequests.Values)
                {
                    req.Cancel();
                }

                foreach (QueuedRequest req in m_QueuedRequests)
                {
                    req.Request.Cancel();
                }

                m_QueuedRequests.Clear();
                m_PendingRequests.Clear();
                m_RequestStats.Clear();
                m_QueryStats.Clear();
            }
        }

        /// <summary>
        /// Searches the pending requests for the given request ID,
        /// if it is not currently pending then it returns null.
        /// </summary>
        /// <param name="reqId"></param>
        /// <returns></returns>
        public LobbyRequest FindPendingRequest(string reqId)
        {
            LobbyRequest req = null;
            using (m_Lock.SafeEnter())
            {
                if (!m_PendingRequests.TryGetValue(reqId, out req))
                {
                    // Subscriptions are searched second, so a pending request shadows a
                    // subscription with the same ID.
                    m_Subscriptions.TryGetValue(reqId, out req);
                }
            }
            return req;
        }

        public void UpdateRequestProgress(LobbyRequest request)
        {
            // Written without the lock; this is the value the timeout sweep compares against.
            request.LastProgressTime = DateTime.Now;
        }

        public LobbyRequest FindFirstPendingOrQueuedRequest(LobbyRequestType type)
        {
            using (m_Lock.SafeEnter())
            {
                // Uses per-type stats as a quick filter; stats count queued requests too, which is
                // why the queue is searched after the pending set.
                if (!IsPending(type)) return null;

                foreach (LobbyRequest req in m_PendingRequests.Values)
                {
                    if (req.ReqType == type)
                    {
                        return req;
                    }
                }

                foreach (QueuedRequest qreq in m_QueuedRequests)
                {
                    if (qreq.Request.ReqType == type)
                    {
                        return qreq.Request;
                    }
                }
            }
            return null;
        }

        public bool IsPending(LobbyRequestType type)
        {
            using (m_Lock.SafeEnter())
            {
                RequestStats stats = null;
                return GetRequestStats(type, out stats) && stats.Active > 0;
            }
        }


        /// <summary>
        /// Adds the assigned request ID to the dictionary of pending requests,
        /// if the request ID is already pending, then we do not add an alias.
        /// </summary>
        /// <param name="reqId">request ID that we will alias</param>
        /// <param name="alias">the alias that will alias against the original request ID</param>
        public void AddRequestAlias(string reqId, string alias)
        {
            using (m_Lock.SafeEnter())
            {
                //If the alias is already a pending request, ignore thi operation..
                if (FindPendingRequest(alias) != null)
                    return;

                LobbyRequest req = FindPendingRequest(reqId);
                if (null != req && !req.AliasList.Contains(alias))
                {
                    req.AliasList.Add(alias);

                    // The alias shares the same request object, so a response under either key
                    // reaches it and removal clears both.
                    m_PendingRequests.Add(alias, req);
                }
            }
        }

        private bool GetQueryStats(string path, out RequestStats stats)
        {
            stats = null;
            return m_QueryStats.TryGetValue(path, out stats);
        }

        private bool GetRequestLimits(LobbyRequestType type, out RequestLimit limit)
        {
            limit = null;
            return m_RequestLimits.TryGetValue(type, out limit);
        }

        private bool GetRequestStats(LobbyRequestType type, out RequestStats stats)
        {
            stats = null;
            return m_RequestStats.TryGetValue(type, out stats);
        }

        private bool GetQueryLimits(string path, out QueryLimit limit)
        {
            limit = null;
            // Returns the first match in definition order; later matching patterns are never
            // consulted.
            foreach (QueryLimit qlimit in m_QueryLimits)
            {
                if (qlimit.PathMatch.IsMatch(path))
                {
                    limit = qlimit;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Increments the count of pending request stats, and also checks
        /// and increments the request statistics for the given path or creates
        /// a new statistic profile.
        /// </summary>
        /// <param name="type">Request Type</param>
        /// <param name="request">Request to increment pending stats for</param>
        private void IncrementPending(LobbyRequestType type, LobbyRequest request)
        {
            // Callers already hold m_Lock, so this relies on re-entry. The type parameter is
            // unused; request.ReqType decides.
            using (m_Lock.SafeEnter())
            {
                RequestStats stats = null;
                if (!GetRequestStats(request.ReqType, out stats))
                {
                    stats = new RequestStats();
                    m_RequestStats.Add(request.ReqType, stats);
                }

                stats.LastStartTime = DateTime.Now;
                stats.Active++;
                stats.LastActiveRequest = request;

                if (request is LobbyQuery)
                {
                    // stats is reused for the per-path entry, so a query counts against both its
                    // type's limits and its path's limits.
                    if (!GetQueryStats(((LobbyQuery)request).Path, out stats))
                    {
                        stats = new RequestStats();
                        m_QueryStats.Add(((LobbyQuery)request).Path, stats);
                    }

                    stats.LastStartTime = DateTime.Now;
                    stats.Active++;
                    stats.LastActiveRequest = request;
                }
            }
        }

        private void DecrementPending(LobbyRequestType type, LobbyRequest request)
        {
            using (m_Lock.SafeEnter())
            {
                RequestStats stats = null;
                if (GetRequestStats(request.ReqType, out stats))
                {
                    stats.LastEndTime = DateTime.Now;
                    stats.Active--;

                    DebugUtil.Assert(stats.Active >= 0, "invalid request stats value");
                    // Clamped so an extra decrement in release builds can't leave a negative count
                    // that would stretch the concurrency allowance.
                    stats.Active = Math.Max(0, stats.Active);

                    // Cleared only if this was the latest request, so an earlier request finishing
                    // doesn't hide a newer one still active.
                    if (stats.LastActiveRequest == request)
                        stats.LastActiveRequest = null;

                }

                if ((request is LobbyQuery) && GetQueryStats(((LobbyQuery)request).Path, out stats))
                {
                    stats.LastEndTime = DateTime.Now;
                    stats.Active--;

                    DebugUtil.Assert(stats.Active >= 0, "invalid request stats value");
                    stats.Active = Math.Max(0, stats.Active);

                    if (stats.LastActiveRequest == request)
                        stats.LastActiveRequest = null;
                }
            }
        }
    }

    internal class QueuedRequest
    {
        public LobbyRequest Request { get; set; }
        public IMsgWriteable Msg { get; set; }
        public QueuedRequest(LobbyRequest req, IMsgWriteable msg)
        {
            Request = req;
            Msg = msg;
        }
    }

    internal class RequestStats
    {
        public int Active { get; set; }
        public DateTime LastStartTime { get; set; }
        public DateTime LastEndTime { get; set; }
        public LobbyRequest LastActiveRequest { get; set; }
    }

    internal class RequestLimit
    {
        public int MaxConcurrent { get; set; }
        public TimeSpan MaxFrequency { get; set; }
    }

    internal class QueryLimit : RequestLimit
    {
        public Regex PathMatch { get; set; }
    }
}
