/*
 * Keeps one master table of game headers, keyed by case-insensitive object ID, and a set of
 * filtered game lists built from it, and feeds each update event from the lobby into both. Callers
 * get lists through Games or ReadOnlyGames. Persistent filters keep their GameListRecord and
 * receive later updates, while other filters get a one-off list built from the current table.
 * Update handlers change the table under m_Lock, copy the record set, and then change the records
 * outside that lock. OnBeginUpdate opens a batch on every record, the add and delete handlers fill
 * it, and OnEndUpdate closes it.
 */
namespace TORRILOR.Lobby
{
    using System.Collections.Generic;
    using TORRILOR.Model;
    using TORRILOR.Service;
    using TORRILOR.Threading;
    using TORRILOR.Util;

    /// <summary>
    ///     Represents a game collection.
    /// </summary>
    internal class GameCollection : IGameUpdateListener
    {
        /// <summary>
        /// Guards m_GameDetails, m_GameLists and m_FastReadOnlyGameDetails; each GameListRecord
        /// also has its own separate lock for its list.
        /// </summary>
        private readonly SyncLock m_Lock;

        /// <summary>
        ///     Dictionary from the game ID to game descriptor.
        ///     GUARDED BY:
        ///     m_Lock
        /// </summary>
        private readonly Dictionary<string, GameHeader> m_GameDetails;

        /// <summary>
        ///     The set of filters in use and their corresponding game lists.
        ///     GUARDED BY:
        ///     m_Lock
        /// </summary>
        private readonly Dictionary<IGameFilter, GameListRecord> m_GameLists;

        /// <summary>
        ///     This object is kept only to pass to the caller when they want the
        ///     whole (unfiltered) list of games.  Even though it is unfiltered,
        ///     the object must be disconnected from the main m_GameList object,
        ///     otherwise if 'stale' pointers remain and refer to things the
        ///     changes will not be propagated into effected lists.
        ///     GUARDED BY:
        ///     m_Lock
        /// </summary>
        private List<GameHeader> m_FastReadOnlyGameDetails;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GameCollection" /> class.
        /// </summary>
        internal GameCollection()
        {
            // The capacity of 1000 is only an initial size. The ordinal ignore-case comparer makes
            // "ABC" and "abc" the same game in Find and in every add or remove.
            this.m_GameDetails = new Dictionary<string, GameHeader>(1000, System.StringComparer.OrdinalIgnoreCase);
            this.m_GameLists = new Dictionary<IGameFilter, GameListRecord>();
            this.m_Lock = new SyncLock("GameCollection Modification Lock");
        }

        /// <summary>
        ///     Find a game info
        /// </summary>
        public GameHeader Find(string gameId)
        {
            using (this.m_Lock.SafeEnter())
            {
                GameHeader desc = null;
                // An unknown ID leaves desc null, so callers get null rather than an exception.
                this.m_GameDetails.TryGetValue(gameId, out desc);
                return desc;
            }
        }

        public IEnumerable<GameHeader> ReadOnlyGames(IGameFilter filter)
        {
            using (this.m_Lock.SafeEnter())
            {
                if (null == filter)
                {
                    // The unfiltered snapshot is built once and reused until an addition or
                    // removal sets it back to null. Repeated calls with no change in between
                    // therefore return the same list instance.
                    if (this.m_FastReadOnlyGameDetails == null)
                    {
                        this.m_FastReadOnlyGameDetails = new List<GameHeader>(this.m_GameDetails.Values);
                    }

                    return this.m_FastReadOnlyGameDetails;
                }

                // A filtered request goes through Games, so a persistent filter is stored and
                // subscribed here on its first use too.
                GameList gameList = this.Games(filter);
                if (gameList == null || gameList.Count < 1)
                {
                    return new GameHeader[0];
                }

                GameHeader[] result = new GameHeader[gameList.Count];
                int idx = 0;
                foreach (GameHeader game in gameList)
                {
                    // Stops the copy if the list yields more items than Count reported when the
                    // array was sized, so the array index never overflows.
                    if (idx >= result.Length)
                    {
                        break;
                    }

                    result[idx] = game;
                    ++idx;
                }

                return result;
            }
        }

        /// <summary>
        ///     Filter the list of games.
        /// </summary>
        public GameList Games(IGameFilter filter)
        {
            DebugUtil.AssertNotNull(filter);

            using (this.m_Lock.SafeEnter())
            {
                GameListRecord record = null;
                // A filter not yet stored gets a fresh record filled from every known game between
                // BeginUpdate and EndUpdate, so the filter pass and change notifications run as
                // one batch. The finally closes the batch even if a filter check throws.
                if (!this.m_GameLists.TryGetValue(filter, out record))
                {
                    record = new GameListRecord(filter);
                    record.BeginUpdate();
                    try
                    {
                        foreach (GameHeader details in this.m_GameDetails.Values)
                        {
                            record.Add(details);
                        }
                    }
                    finally
                    {
                        record.EndUpdate();
                    }

                    // Only persistent filters are stored and subscribed to OnChanged. A
                    // non-persistent filter gets a new, independent list on every call, and that
                    // list never sees later updates.
                    if (filter.Persistent)
                    {
                        this.m_GameLists.Add(filter, record);
                        filter.OnChanged += this.OnFilterChanged;
                    }
                }

                return record.GameList;
            }
        }

        private void OnFilterChanged(IGameFilter filter)
        {
            DebugUtil.AssertNotNull(filter);

            // Rebuild the list from server
            GameLobby gl = ServiceLocator.Get<GameLobby>();
            // The server refresh is requested before the lock is taken and only while connected;
            // the rebuild from cached headers below runs either way.
            if (gl.IsConnected)
            {
                gl.RefreshGames(filter);
            }

            //rebuild the list from the cached info
            GameListRecord record = null;
            using (this.m_Lock.SafeEnter())
            {
                // Re-adding every cached game makes the record re-test the filter, so games that
                // now fail it are removed and newly matching ones are added. A filter that was
                // never stored is ignored.
                if (this.m_GameLists.TryGetValue(filter, out record))
                {
                    record.BeginUpdate();
                    foreach (GameHeader details in this.m_GameDetails.Values)
                    {
                        record.Add(details);
                    }

                    record.EndUpdate();
                }
            }
        }

        #region IGameUpdateListener members.

        public void OnUpdated(GameHeader gameHdr)
        {
            List<GameListRecord> gamelists = null;
            using (this.m_Lock.SafeEnter())
            {
                GameHeader curInfo;
                // An ID already present keeps its stored header. Only an unknown ID is inserted,
                // and only an insertion invalidates the unfiltered snapshot.
                if (!this.m_GameDetails.TryGetValue(gameHdr.ObjectID, out curInfo))
                {
                    this.m_GameDetails.Add(gameHdr.ObjectID, gameHdr);
                    this.m_FastReadOnlyGameDetails = null;
                }

                // Records are copied under m_Lock and changed after it is released, so record
                // locks are never taken while this lock is held.
                gamelists = new List<GameListRecord>(this.m_GameLists.Values);
            }

            foreach (GameListRecord item in gamelists)
            {
                // Opens a batch on each record before adding, and the batch stays open until
                // EndUpdate, which OnEndUpdate calls. Add re-tests the filter, so a changed game
                // can join or leave a list.
                item.BeginUpdate();
                item.Add(gameHdr);
            }
        }

        public void OnBatchUpdate(IEnumerable<GameHeader> created, IEnumerable<GameHeader> modified, IEnumerable<GameHeader> deleted)
        {
            List<GameListRecord> gamelists = null;
            using (this.m_Lock.SafeEnter())
            {
                // Re-batch all the list management events.
                foreach (GameHeader gameHdr in modified)
                {
                    GameHeader curInfo;
                    // Modified headers also act as creations: unknown IDs are inserted, and known
                    // ones keep the stored header.
                    if (!this.m_GameDetails.TryGetValue(gameHdr.ObjectID, out curInfo))
                    {
                        this.m_GameDetails.Add(gameHdr.ObjectID, gameHdr);
                        this.m_FastReadOnlyGameDetails = null;
                    }
                }

                foreach (GameHeader gameHdr in deleted)
                {
                    // Deleting an ID that is not present changes nothing and leaves the snapshot
                    // in place.
                    if (this.m_GameDetails.Remove(gameHdr.ObjectID))
                    {
                        this.m_FastReadOnlyGameDetails = null;
                    }
                }

                gamelists = new List<GameListRecord>(this.m_GameLists.Values);
            }

            // The lobby opens each list's batch (OnBeginUpdate) before this call and closes it after.
            foreach (GameListRecord item in gamelists)
            {
                // Additions are applied before removals, so a header listed in both modified and
                // deleted ends up absent from every list.
                item.Add(modified);
                item.Remove(deleted);
            }
        }

        public void OnDeleted(GameHeader gameHdr)
        {
            List<GameListRecord> gamelists = null;
            using (this.m_Lock.SafeEnter())
            {
                if (this.m_GameDetails.Remove(gameHdr.ObjectID))
                {
                    this.m_FastReadOnlyGameDetails = null;
                }

                gamelists = new List<GameListRecord>(this.m_GameLists.Values);
            }

            foreach (GameListRecord item in gamelists)
            {
                // As in OnUpdated, the record's batch is opened here and left for OnEndUpdate to
                // close.
                item.BeginUpdate();
                item.Remove(gameHdr);
            }
        }

        public void OnBeginUpdate()
        {
            using (this.m_Lock.SafeEnter())
            {
                // Unlike the other handlers, this one calls BeginUpdate while m_Lock is held. That
                // call also starts a filter pass on each record that has a filter.
                foreach (GameListRecord item in this.m_GameLists.Values)
                {
                    item.BeginUpdate();
                }
            }
        }

        public void OnEndUpdate()
        {
            List<GameListRecord> gamelists = null;
            using (this.m_Lock.SafeEnter())
            {
                gamelists = new List<GameListRecord>(this.m_GameLists.Values);
            }

            // Closing the batches outside m_Lock lets EndUpdate flush list changes without holding
            // the collection lock.
            foreach (GameListRecord item in gamelists)
            {
                item.EndUpdate();
            }
        }

        #endregion
    }
}
