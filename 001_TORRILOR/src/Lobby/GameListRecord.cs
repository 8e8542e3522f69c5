namespace TORRILOR.Lobby
{
    using System.Collections.Generic;
    using TORRILOR.Model;
    using TORRILOR.Threading;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;

    /// <summary>
    ///    Represents the information of game list.
    /// </summary>
    internal class GameListRecord
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GameListRecord" /> class.
        /// </summary>
        /// <param name="filter">
        /// The filter.
        /// </param>
        public GameListRecord(IGameFilter filter)
        {
            this.m_Filter = filter;
            this.m_List = new BindableDictionary<string, GameHeader> { BindingSyncMode = BindingSyncMode.Sync };
            this.m_GameList = new GameList(null == filter ? string.Empty : filter.GetType().ToString(), this.m_List);
            this.m_Lock = new SyncLock("GameListRecord Modification Lock");
        }

        /// <summary>
        /// Gets the game list.
        /// </summary>
        public GameList GameList
        {
            get { return this.m_GameList; }
        }

        #region Data

        /// <summary>
        /// The game filter.
        /// </summary>
        private readonly IGameFilter m_Filter;

        /// <summary>
        /// The lock of SyncLock.
        /// </summary>
        private readonly SyncLock m_Lock;

        /// <summary>
        /// The game list.
        /// </summary>
        private readonly GameList m_GameList;

        /// <summary>
        /// The bindable dictionary.
        /// </summary>
        private readonly BindableDictionary<string, GameHeader> m_List;

        #endregion

        #region Operations

        /// <summary>
        /// Add game descriptor.
        /// </summary>
        /// <param name="descriptor">
        /// The game descriptor.
        /// </param>
        public void Add(GameHeader descriptor)
        {
            // If the descriptor no longer matches the filter, it is removed, so re-adding an
            // updated game also drops it from lists it left.
            using (this.m_Lock.SafeEnter())
            {
                // If there's no filter, or it's in the filter, add it.
                if (null == this.m_Filter || this.m_Filter.Include(descriptor))
                {
                    // An existing entry is kept and not replaced by the new descriptor.
                    if (!this.m_List.ContainsKey(descriptor.ObjectID))
                    {
                        this.m_List.Add(descriptor.ObjectID, descriptor);
                    }
                }
                else
                {
                    this.m_List.Remove(descriptor.ObjectID);
                }
            }
        }

        /// <summary>
        /// Adds the specified collection.
        /// </summary>
        /// <param name="collection">
        /// The game descriptor collection.
        /// </param>
        public void Add(IEnumerable<GameHeader> collection)
        {
            using (this.m_Lock.SafeEnter())
            {
                this.m_List.BeginUpdate();
                try
                {
                    foreach (GameHeader descriptor in collection)
                    {
                        if (null == this.m_Filter || this.m_Filter.Include(descriptor))
                        {
                            if (!this.m_List.ContainsKey(descriptor.ObjectID))
                            {
                                this.m_List.Add(descriptor.ObjectID, descriptor);
                            }
                        }
                        else
                        {
                            this.m_List.Remove(descriptor.ObjectID);
                        }
                    }
                }
                finally
                {
                    this.m_List.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Remove the game descriptor.
        /// </summary>
        /// <param name="descriptor">
        /// The game descriptor.
        /// </param>
        public void Remove(GameHeader descriptor)
        {
            // Runs under this record's lock, like the other operations.
            using (this.m_Lock.SafeEnter())
            {
                this.m_List.Remove(descriptor.ObjectID);
            }
        }

        /// <summary>
        /// Remove a game descriptor collection.
        /// </summary>
        /// <param name="collection">
        /// The game descriptor collection.
        /// </param>
        public void Remove(IEnumerable<GameHeader> collection)
        {
            using (this.m_Lock.SafeEnter())
            {
                this.m_List.BeginUpdate();
                try
                {
                    foreach (GameHeader descriptor in collection)
                    {
                        this.m_List.Remove(descriptor.ObjectID);
                    }
                }
                finally
                {
                    this.m_List.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Opens the outer list first and the inner dictionary second; EndUpdate closes them in
        /// reverse, dictionary first, so the outer list sees one finished change.
        /// </summary>
        public void BeginUpdate()
        {
            this.m_GameList.BeginUpdate();
            this.m_List.BeginUpdate();

            if (this.m_Filter != null)
            {
                // Starts a filter pass so the filter can treat the following Include calls as one
                // batch.
                this.m_Filter.BeginFilterPass();
            }
        }

        public void EndUpdate()
        {
            this.m_List.EndUpdate();
            this.m_GameList.EndUpdate();

            if (this.m_Filter != null)
            {
                this.m_Filter.EndFilterPass();
            }
        }

        #endregion
    }
}
