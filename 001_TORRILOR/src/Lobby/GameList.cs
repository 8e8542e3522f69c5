/*
 * Keeps a bindable list of GameHeader values in step with a BindableDictionary keyed by string.
 * The constructor copies the dictionary's current values and then subscribes to its
 * CollectionChanged event. Each later change is applied to the list under m_Lock, and only the
 * values are used. Sorting remembers the last non-null comparer, so a plain Sort() can reapply it.
 * Change notifications are switched off while the list is bulk-rebuilt or reordered.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Lobby
{
    public class GameList : BindableList<GameHeader>
    {
        /// <summary>
        /// basedOn must not be null, as the assertion checks. The name is used only by Name and
        /// ToString.
        /// </summary>
        public GameList( string name, BindableDictionary<string, GameHeader> basedOn )
            : base( true )
        {
            DebugUtil.AssertNotNull( basedOn );

            m_BaseCollection = basedOn;
            m_Name = name;
            BindingSyncMode = BindingSyncMode.Async;

            // The existing values are copied first, and only then is the handler attached.
            foreach ( var header in m_BaseCollection.Values )
            {
                Add( header );
            }

            // From here on the dictionary holds a reference to this list through the handler.
            basedOn.CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Gets the game list name given when constructing this game list.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        // ----------------------------------------------------------------
        private void OnCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            // The lock makes each dictionary change apply as one whole step against other users of
            // m_Lock.
            using ( m_Lock.SafeEnter() )
            {
                switch ( e.Action )
                {
                    case NotifyCollectionChangedAction.Add:
                        {
                            // The event items are cast to KeyValuePair<string, GameHeader>. Only
                            // the value goes into the list and the key is dropped.
                            foreach ( KeyValuePair<string, GameHeader> pair in e.NewItems )
                            {
                                Add( pair.Value );
                            }
                            break;
                        }


                    case NotifyCollectionChangedAction.Remove:
                        {
                            foreach ( KeyValuePair<string, GameHeader> pair in e.OldItems )
                            {
                                Remove( pair.Value );
                            }
                            break;
                        }

                    // A move is handled as removing the old headers and adding the new ones, so no
                    // position from the dictionary is kept.
                    case NotifyCollectionChangedAction.Move:
                        {
                            foreach ( KeyValuePair<string, GameHeader> pair in e.OldItems )
                            {
                                Remove( pair.Value );
                            }

                            foreach ( KeyValuePair<string, GameHeader> pair in e.NewItems )
                            {
                                Add( pair.Value );
                            }
                            break;
                        }

                    // The list is rebuilt from m_BaseCollection's current values rather than from
                    // the event items. Notifications are off while it is cleared and refilled.
                    case NotifyCollectionChangedAction.Reset:
                        {
                            EnableChangeNotifies( false, true );

                            Clear();

                            foreach ( var header in m_BaseCollection.Values )
                            {
                                Add( header );
                            }

                            EnableChangeNotifies( true, false );
                            break;
                        }

                    case NotifyCollectionChangedAction.Replace:
                        {
                            foreach ( KeyValuePair<string, GameHeader> pair in e.OldItems )
                            {
                                Remove( pair.Value );
                            }

                            foreach ( KeyValuePair<string, GameHeader> pair in e.NewItems )
                            {
                                Add( pair.Value );
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Sorts the games in this game list by the last specified comparer used to sort this game list. If comparer wasn't used, this function does nothing.
        /// </summary>
        public void Sort()
        {
            // If no comparer has ever been passed, Sort(null) finds m_SortComparer null and
            // returns with nothing changed.
            Sort( m_SortComparer );
        }

        /// <summary>
        /// Sorts the games in this game list by the specified comparer.
        /// </summary>
        public override void Sort( IComparer comparer )
        {
            // A null argument falls back to the stored comparer. A non-null one replaces it for
            // later calls to Sort().
            if ( comparer == null )
            {
                comparer = m_SortComparer;
            }
            else
            {
                m_SortComparer = comparer;
            }

            if ( comparer == null )
            {
                return;
            }

            {
                // Notifications are off during the base sort, then turned back on, and the
                // held-back ones are flushed.
                EnableChangeNotifies( false, true );

                base.Sort( comparer );

                EnableChangeNotifies( true, false );
                FlushSuppressedChangeNotifies( true );
            }
        }

        // ----------------------------------------------------------------
        public override string ToString()
        {
            // For example, the name "Open" gives "GameList>Open".
            return "GameList>" + m_Name;
        }

        // ----------------------------------------------------------------
        private string     m_Name;
        /// <summary>
        /// Stays null until the first non-null comparer is passed to Sort.
        /// </summary>
        private IComparer  m_SortComparer;

        /// <summary>
        /// The source dictionary, which is read again on Reset.
        /// </summary>
        private readonly BindableDictionary< string, GameHeader > m_BaseCollection;
    }
}
