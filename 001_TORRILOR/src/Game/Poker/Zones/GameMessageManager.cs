/*
 * Keeps a bindable list of game messages keyed by id and expires timed messages as the owning zone
 * ticks. Add updates the message with a matching id or appends a new one, then sets its text and
 * either arms a TimeOut or clears it. AppendOrAdd joins new text onto an existing message with a
 * newline. Every operation takes the same SyncLock, and nested calls such as AppendOrAdd into Add
 * into Find enter it again while it is already held. Update advances each timer by Owner.TimeDelta
 * and removes expired messages.
 */
using System;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Threading;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Zones
{
    /// <summary>
    /// Handles operations on GameMessages.
    /// </summary>
    public class GameMessageManager : Actor
    {
        private TORRILOR.Threading.SyncLock m_Lock;
        private BindableList<GameMessage> m_Messages;


        public int Count
        {
            get { return m_Messages.Count; }
        }

        public BindableList<GameMessage> Messages
        {
            get { return m_Messages; }
        }

        /// <summary>
        /// Constructor for the manager.
        /// </summary>
        /// <param name="owner">
        /// The owner is used to retrieve the time step interval.
        /// </param>
        public GameMessageManager(Zone owner)
            : base(owner)
        {
            m_Lock = new SyncLock("GameMessageManager SyncLock");
            m_Messages = new BindableList<GameMessage>(true);
        }

        public void Clear()
        {
            using (m_Lock.SafeEnter())
            {
                // Items are removed one at a time from the front instead of replacing the list, so
                // the BindableList instance handed out by Messages stays the same object.
                while (m_Messages.Count > 0)
                    m_Messages.RemoveAt(0);
            }
        }

        public GameMessage Add(string id, string message)
        {
            return Add(id, message, TimeSpan.Zero);
        }

        public GameMessage Add(string id, string message, TimeSpan timeOut)
        {
            return Add(id, message, timeOut, true);
        }

        public GameMessage Add(string id, string message, TimeSpan timeOut, bool showTimeOut)
        {
            using (m_Lock.SafeEnter())
            {
                GameMessage item = Find(id);
                if (item == null)
                {
                    // ShowTimeOut is set only when the message is created. Re-adding an existing
                    // id keeps its earlier setting.
                    item = new GameMessage(id) { ShowTimeOut = showTimeOut, };
                    m_Messages.Add(item);
                }

                item.Message = message;
                // TimeSpan.Zero means no expiry: any existing timer is dropped, and the message
                // stays until removed. Any other span reuses an existing TimeOut object if one
                // exists. For example, re-adding with 5 s just sets that object's Value to 5 s.
                if (timeOut != TimeSpan.Zero)
                {
                    if (item.TimeOut == null)
                        item.TimeOut = new TimeOut();
                    item.TimeOut.Value = timeOut;
                }
                else
                    item.TimeOut = null;

                return item;
            }
        }

        public GameMessage AppendOrAdd(string id, string message)
        {
            return AppendOrAdd(id, message, TimeSpan.Zero);
        }

        public GameMessage AppendOrAdd(string id, string message, TimeSpan timeOut)
        {
            using (m_Lock.SafeEnter())
            {
                GameMessage item = Find(id);
                if (item == null)
                    return Add(id, message, timeOut);
                else
                    return Add(id, item.Message + Environment.NewLine + message, timeOut);
            }
        }

        public void Remove(string id)
        {
            using (m_Lock.SafeEnter())
            {
                for (int ixIndex = 0; ixIndex < m_Messages.Count; ixIndex++)
                {
                    // Ids are matched with StringUtil.MatchText, the same test Find uses. Only the
                    // first matching message is removed.
                    if (StringUtil.MatchText(m_Messages[ixIndex].ID, id))
                    {
                        m_Messages.RemoveAt(ixIndex);
                        return;
                    }
                }
            }
        }

        public GameMessage Find(string id)
        {
            using (m_Lock.SafeEnter())
            {
                for (int ixIndex = 0; ixIndex < m_Messages.Count; ixIndex++)
                {
                    if (StringUtil.MatchText(m_Messages[ixIndex].ID, id))
                        return m_Messages[ixIndex];
                }

                return null;
            }
        }

        internal override void Update()
        {
            base.Update();

            using (m_Lock.SafeEnter())
            {
                // Iterating from the end means removing a message does not skip the one after it.
                for (int ixIndex = m_Messages.Count - 1; ixIndex >= 0; ixIndex--)
                {
                    GameMessage message = m_Messages[ixIndex];

                    DebugUtil.AssertNotNull(message);
                    if (message == null)
                    {
                        m_Messages.RemoveAt(ixIndex);
                        continue;
                    }

                    if (message.TimeOut != null)
                    {
                        // Each tick advances the timer by the owner zone's elapsed time. Messages
                        // without a TimeOut are never expired here.
                        message.TimeOut.Update(Owner.TimeDelta);

                        if (message.TimeOut.IsExpired)
                        {
                            m_Messages.RemoveAt(ixIndex);
                        }
                    }
                }
            }
        }
    }
}
