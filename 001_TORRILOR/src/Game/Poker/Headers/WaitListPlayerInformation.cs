/*
 * Extends player information for wait-list entries and defines the watcher that tracks every
 * PlayerInformation. A wait-list entry starts in Waiting status and, after the base update, reads
 * its join time from the "DateJoined" value. The watcher holds only weak references, so it does
 * not keep players alive. On each lobby login change it recomputes IsMe for every live player and
 * drops collected entries. CleanUp performs only the pruning step.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Model.ORM;
using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Lobby;

namespace TORRILOR.Game.Poker.Headers
{
    public class WaitListPlayerInformation : PlayerInformation
    {
        /// <summary>
        /// Creates an empty WaitListPlayerInformation item.
        /// </summary>
        public WaitListPlayerInformation()
            : base()
        {
            Status = PlayerStatus.Waiting;
            // DateTime.MinValue marks a join time not yet received from the server.
            m_JoinTime = DateTime.MinValue;
        }

        public DateTime JoinTime
        {
            get { return m_JoinTime; }
        }
        private DateTime m_JoinTime;

        /// <summary>
        /// Interpret the values from the server.
        /// </summary>
        /// <param name="values">The values from the server.</param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue<DateTime>(this, "DateJoined", values, ref m_JoinTime);
        }
    }

    public class PlayerInformationWatcher
    {
        public PlayerInformationWatcher()
        {
            m_AllPlayers = new List<WeakReference>();

            // The watcher subscribes to the lobby when it is constructed. Because
            // PlayerInformation's static constructor creates the watcher, a GameLobby must already
            // be registered with ServiceLocator before the first PlayerInformation is built.
            ServiceLocator.Get<GameLobby>().LoggedInChanged += new EventHandler(GameLobby_LoggedInChanged);
        }

        public void Add(PlayerInformation player)
        {
            lock (m_AllPlayers)
            {
                m_AllPlayers.Add(new WeakReference(player));
            }
        }

        void GameLobby_LoggedInChanged(object sender, EventArgs e)
        {

            GameLobby lobby = ServiceLocator.Get<GameLobby>();

            lock (m_AllPlayers)
            {
                // The loop walks backwards so that RemoveAt on a collected entry does not shift
                // the indices still to be visited.
                for (int ixIndex = m_AllPlayers.Count - 1; ixIndex >= 0; ixIndex--)
                {
                    PlayerInformation info = m_AllPlayers[ixIndex].Target as PlayerInformation;
                    if (info != null)
                    {
                        // This applies the same test as PlayerInformation.InitORM. After logging
                        // out, IsMe becomes false for every tracked player.
                        info.IsMe = lobby.IsLoggedIn && lobby.User.NickName.MatchTextAndCase(info.NickName);
                    }
                    else
                    {
                        m_AllPlayers.RemoveAt(ixIndex);
                    }
                }
            }

        }

        public void CleanUp()
        {

            lock (m_AllPlayers)
            {
                for (int ixIndex = m_AllPlayers.Count - 1; ixIndex >= 0; ixIndex--)
                {
                    if (!(m_AllPlayers[ixIndex].Target is PlayerInformation))
                    {
                        m_AllPlayers.RemoveAt(ixIndex);
                    }
                }
            }

        }

        private List<WeakReference> m_AllPlayers;

    }
}
