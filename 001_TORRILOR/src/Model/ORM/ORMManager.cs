using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using TORRILOR.Util;
using TORRILOR.Util.Patterns;
using TORRILOR.Threading;
using TORRILOR.Service;

namespace TORRILOR.Model.ORM
{
	/// <summary>
	/// Manages all ORM objects in the local user client context.  ORM objects represent
	/// DTo's stored within the data servers.  Querying to objects is done through XPath syntax.
	/// </summary>
	public class ORMManager : BaseTORRILORService<ORMManager>
	{
		/// <summary>
		/// Represents an invalid ObjectID
		/// </summary>
		public const string INVALID_OBJECTID = "ORM<>INVALID";
		/// <summary>
		/// Represents the character seperator dilimiter for ObjectIDs
		/// </summary>
		public const string OBJECTPATH_SEPERATOR = "/";
		/// <summary>
		/// Represents the character seperator dilimiter for ObjectIDs
		/// </summary>
		public const char OBJECTPATH_SEPERATOR_CHAR = '/';

		/// <summary>
		/// Transaction operations
		/// </summary>
		private enum TXOperation
		{
			/// <summary>
			/// The object has been modified
			/// </summary>
			Modify,
			/// <summary>
			/// The object has been created
			/// </summary>
			Create,
			/// <summary>
			/// The object has been deleted
			/// </summary>
			Delete,
			/// <summary>
			/// Object refresh is pending at end of tx
			/// </summary>
			PendingRefresh
		}

		/// <summary>
		/// Repesents the delete mode
		/// </summary>
		public enum DeleteMode
		{
			/// <summary>
			/// All matching objects will be deleted
			/// </summary>
			All,
			/// <summary>
			/// Only matching objects will be deleted
			/// </summary>
			Include,
			/// <summary>
			/// Objects not matched will be deleted
			/// </summary>
			Exclude
		}

		/// <summary>
		/// Models the ORM transaction implementation
		/// </summary>
		private class ORMTransactionImpl : DisposableBase, IORMTransaction
		{
			/// <summary>
			/// An empty collection result
			/// </summary>
			private static readonly ReadOnlyCollection<IORMEnabled> Empty = new ReadOnlyCollection<IORMEnabled>(new List<IORMEnabled>(0));

			/// <summary>
			/// Critical Section
			/// </summary>
			private SyncLock m_Lock;

			/// <summary>
			/// Backref to the manager
			/// </summary>
			private ORMManager m_Manager;

			/// <summary>
			/// The lists of operations
			/// </summary>
			private List<IORMEnabled>[] m_Lists = new List<IORMEnabled>[4];

			/// <summary>
			/// Contains all of the objects involved within the transaction versus the op performed on it
			/// </summary>
			private Dictionary<string, KeyValuePair<IORMEnabled, int>> m_ObjectInvolved = new Dictionary<string, KeyValuePair<IORMEnabled, int>>(512, StringComparer.Ordinal);

			/// <summary>
			/// Ctor the transaction
			/// </summary>
			/// <param name="manager">the corresponding manager</param>
			public ORMTransactionImpl(ORMManager manager)
			{
				this.m_Manager = manager;
				this.m_Lock = new SyncLock("ORMTransaction Lock");
			}

			/// <summary>
			/// Returns the manager associated with this transaction
			/// </summary>
			public ORMManager Manager
			{
				get { return this.m_Manager; }
			}

			#region IORMTransaction Members

			/// <summary>
			/// Adds the object to manager and to the target list
			/// </summary>
			/// <param name="obj">the object</param>
			public void Add(IORMEnabled obj)
			{
				DebugUtil.AssertNotNull(obj);
				this.Manager.Add(obj);
				this.AddOperation(obj, TXOperation.Create);
			}

			/// <summary>
			/// Deletes an object given the object id
			/// </summary>
			/// <param name="objectId">the objectid</param>
			public void Delete(string objectId)
			{
				CheckNotDisposed();
				IORMEnabled obj = this.Manager.FindObject(objectId);
				if (obj != null) this.Delete(obj);
			}

			/// <summary>
			/// Deletes an object given the actual item
			/// </summary>
			/// <param name="obj">the object</param>
			/// <remarks>call ctx.DontDelete(List) / Exclude to omit a subset of deletes</remarks>
			public void Delete(IORMEnabled obj)
			{
				DebugUtil.AssertNotNull(obj);
				CheckNotDisposed();

				bool deleteMe = true;
				if (obj.DeleteMode == ORM.ORMDeleteMode.ClearOnly && obj.Parent != null)
				{
					deleteMe = false;
					// A ClearOnly object is only kept while its parent survives; once the parent
					// is marked deleted, the child is deleted too.
					if (((IORMEnabledInternal)obj.Parent).Deleted == true) deleteMe = true;
				}

				if (deleteMe)
				{
					// delete from the manager
					this.Manager.Delete(obj);

					// remove from connections to parent
					if (obj.Parent != null) obj.Parent.Children.Delete(obj.ObjectID, this);

					// remove all children as well
					if (obj.Children != null && obj.Children.Count > 0) obj.Children.Delete(null, DeleteMode.All, this);
				}
				else if (obj.Children != null && obj.Children.Count > 0)
				{
					// When the object itself is kept, only its children are cleared.
					obj.Children.Clear(this);
				}

				// The object is recorded as deleted even in the ClearOnly case where it stays in
				// the manager.
				this.AddOperation(obj, TXOperation.Delete);
			}

			/// <summary>
			/// Brute force delete a list of items
			/// </summary>
			/// <param name="parentObjectId">the target parent</param>
			/// <param name="deleteList">the list of objectIds to act on</param>
			/// <param name="deleteMode">the delete mode to perform</param>
			public void Delete(string parentObjectId, List<string> deleteList, DeleteMode mode)
			{
				CheckNotDisposed();
				IORMEnabled parent = this.Manager.FindObject(parentObjectId);
				if (parent != null && parent.Children != null) parent.Children.Delete(deleteList, mode, this);
			}

			/// <summary>
			/// Updates an object within the path.  This will take any partial paths and
			/// instantiate the appropriate objects with in the path in order to perform the update
			/// </summary>
			/// <param name="objectId">the object id</param>
			/// <param name="values">the new values</param>
			public void Update(string objectId, ORMValueTable values)
			{
				CheckNotDisposed();
				this.Manager.Update(objectId, values, 0, this);
			}

			/// <summary>
			/// Updates an object by first finding the item in the manager
			/// </summary>
			/// <param name="objectId">the object id</param>
			/// <param name="values">the new values</param>
			public void Update(IORMEnabled obj, ORMValueTable values)
			{
				DebugUtil.AssertNotNull(obj);
				CheckNotDisposed();

				// BeginUpdate is matched by EndUpdate when the transaction ends; it is called even
				// when there are no values, so every modified object gets the pair.
				obj.BeginUpdate();
				if (values != null && values.Count > 0)
				{
					obj.UpdateValues(values, this);
				}
				this.AddOperation(obj, TXOperation.Modify);
			}

			/// <summary>
			/// Signals an object to refresh
			/// </summary>
			/// <param name="obj">the object</param>
			public void Refresh(IORMEnabled obj)
			{
				DebugUtil.AssertNotNull(obj);
				CheckNotDisposed();

				this.AddOperation(obj, TXOperation.PendingRefresh);
			}
			#endregion

			/// <summary>
			/// Adds an object to the specified operation list.  Items are uniquely
			/// identified by their object ids.  Hence if you try to add the same object
			/// to a list within the same transaction, it will be ignored if it is already
			/// in the list.  Modify is allow to occur more than 1x per transaction however,
			/// if you call modify more than 1 time only the last values will be used
			/// </summary>
			/// <param name="obj">the objects</param>
			/// <param name="op">the operation</param>
			public void AddOperation(IORMEnabled obj, TXOperation op)
			{
				DebugUtil.AssertNotNull(obj);
				this.CheckNotDisposed();
				using (this.m_Lock.SafeEnter())
				{
					// The operation's enum value indexes m_Lists, so the four TXOperation members
					// must stay in range 0..3 to fit the array of four lists.
					List<IORMEnabled> list = this.m_Lists[(int)op];
					if (list == null)
					{
						list = new List<IORMEnabled>(512);
						this.m_Lists[(int)op] = list;
					}

					if (this.m_ObjectInvolved.ContainsKey(obj.ObjectID) == false)
					{
						// Each object keeps a bit mask of the operations recorded against it, one
						// bit per TXOperation; for example Modify (0) then Delete (2) gives 1 | 4
						// = 5.
						this.m_ObjectInvolved.Add(obj.ObjectID, new KeyValuePair<IORMEnabled, int>(obj, 1 << ((int)op)));
						DebugUtil.Assert(!list.Contains(obj), "dup add " + obj.ObjectID);
						list.Add(obj);
					}
					else
					{
						KeyValuePair<IORMEnabled, int> object_op = this.m_ObjectInvolved[obj.ObjectID];
                        // An object is listed at most once per operation, so a second Modify or
                        // Refresh in the same transaction adds nothing new to the lists.
                        if (FlagUtil.Contains(object_op.Value, 1 << ((int)op))) return;
                        DebugUtil.Assert(!list.Contains(obj), "dup add " + obj.ObjectID);
						list.Add(obj);
						this.m_ObjectInvolved[obj.ObjectID] = new KeyValuePair<IORMEnabled, int>(obj, object_op.Value | (1 << ((int)op)));
					}
				}
			}

			/// <summary>
			/// Returns a result set
			/// </summary>
			/// <param name="op">the op to return</param>
			/// <returns>the set</returns>
			internal ReadOnlyCollection<IORMEnabled> Get(TXOperation op)
			{
				this.CheckNotDisposed();
				using (m_Lock.SafeEnter())
				{
					List<IORMEnabled> list = m_Lists[(int)op];
					// The shared empty collection is returned when an operation never occurred, so
					// callers can always iterate without a null check.
					if (list == null) return ORMManager.ORMTransactionImpl.Empty;
					return new ReadOnlyCollection<IORMEnabled>(list);
				}
			}

			/// <summary>
			/// End the event
			/// </summary>
			public void End()
			{
				CheckNotDisposed();
				this.Dispose();
			}

			/// <summary>
			/// Dispose the tx
			/// </summary>
			/// <param name="disposing"></param>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Ending a transaction goes through Dispose, so End and Dispose both run the
					// commit in EndInternal.
					Manager.EndInternal(this);
				}

				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// A critical section
		/// </summary>
		private SyncLock m_Lock;

		/// <summary>
		/// Maps a fully qualified path to an object type
		/// </summary>
		private Dictionary<Regex, Type> m_TypeMap;

		/// <summary>
		/// Represents all of the ORM objects currently managed by this manager
		/// </summary>
		private Dictionary<string, IORMEnabled> m_Objects;

		/// <summary>
		/// Holds a map of all registered datacontexts per type
		/// </summary>
		private Dictionary<Type, Dictionary<string, string>> m_TypeDataContexts;

		/// <summary>
		/// Holds list of all active transactions
		/// </summary>
		private List<ORMTransactionImpl> m_ActiveTransactions;

		/// <summary>
		/// Listeners to know when things have happened
		/// </summary>
		private List<IORMListener> m_Listeners;

		/// <summary>
		/// Ctor
		/// </summary>
		internal ORMManager()
			: base(false)
		{
			this.m_Lock = new SyncLock("ORMManager Lock");
			this.m_Listeners = new List<IORMListener>();
			this.m_TypeMap = new Dictionary<Regex, Type>();
			this.m_Objects = new Dictionary<string, IORMEnabled>(1000, StringComparer.Ordinal);
			this.m_TypeDataContexts = new Dictionary<Type, Dictionary<string, string>>();
			this.m_ActiveTransactions = new List<ORMTransactionImpl>();
		}

		/// <summary>
		/// Gets the number of currently open transactions
		/// </summary>
		public int ActiveTransactionsCount
		{
			get
			{
				return this.m_ActiveTransactions.Count;
			}
		}

		/// <summary>
		/// Allows external users to watch when objects are created/updated/deleted
		/// </summary>
		/// <param name="listener">the listener</param>
		public void AddListener(IORMListener listener)
		{
			using (m_Lock.SafeEnter())
			{
				m_Listeners.Add(listener);
			}
		}

		/// <summary>
		/// Registers a type for an path (tip)
		/// </summary>
		/// <param name="type">the type</param>
		/// <param name="typePath">the XPath representing the type</param>
		public void RegisterTypeMap(Type type, Regex typePath)
		{
			using (m_Lock.SafeEnter())
			{
				m_TypeMap.Add(typePath, type);
			}
		}

		/// <summary>
		/// Finds a registered type based upon its path.  This will return null
		/// if no registration is found for the given path
		/// </summary>
		/// <param name="path">the path to search</param>
		/// <returns>the type (null if not found)</returns>
		public Type FindRegisteredType(string typePath)
		{
			using (m_Lock.SafeEnter())
			{
                // Backslashes are turned into forward slashes and trailing slashes are dropped, so
                // "a\b\" is matched as "a/b".
                typePath = typePath.Replace('\\', '/');
                typePath = typePath.TrimEnd('/');
				// The first pattern that matches wins, and the order of a Dictionary's keys is not
				// defined, so overlapping patterns can resolve to either type.
				foreach (Regex p in m_TypeMap.Keys)
				{
					if (p.IsMatch(typePath))
					{
						return m_TypeMap[p];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Registers the datacontext for the given path.
		/// </summary>
		/// <remarks>
		/// DataContext defines the exact source of this data
		/// </remarks>
		/// <param name="type">the type to register for</param>
		/// <param name="dataContext">the datacontext to register</param>
		/// <param name="path">the full objectid where the datacontext is to be used</param>
		public void RegisterTypeDataContext(Type type, string dataContext, string path)
		{
			using (m_Lock.SafeEnter())
			{
				Dictionary<string, string> data_contexts = null;
				if (this.m_TypeDataContexts.ContainsKey(type) == false)
				{
					data_contexts = new Dictionary<string, string>(StringComparer.Ordinal);
					this.m_TypeDataContexts.Add(type, data_contexts);
				}
				else
				{
					data_contexts = this.m_TypeDataContexts[type];
				}

				if (data_contexts.ContainsKey(dataContext))
				{
					// Registering the same data context again for a type replaces the earlier
					// path.
					data_contexts[dataContext] = path;
				}
				else
				{
					data_contexts.Add(dataContext, path);
				}
			}
		}

		/// <summary>
		/// Finds the objectid or datacontext for the given type and datacontext.  This will return an empty string if none is found
		/// </summary>
		/// <param name="type">the type to search</param>
		/// <param name="dataContext">the datacontext to search</param>
		/// <returns>the objectid, representing a valid path for the datacontext</returns>
		public string FindTypeDataContext(Type type, string dataContext)
		{
			using (m_Lock.SafeEnter())
			{
				if (this.m_TypeDataContexts.ContainsKey(type) && this.m_TypeDataContexts[type].ContainsKey(dataContext))
				{
					return this.m_TypeDataContexts[type][dataContext];
				}
				return string.Empty;
			}
		}

        /// <summary>
        /// Returns the type data contexts for a specific type
        /// </summary>
        /// <param name="type">the type in question</param>
        /// <returns>the array of paths for this type</returns>
        public string[] GetAllTypeDataContexts(Type type)
        {
            string[] items = new string[0];
            using (m_Lock.SafeEnter())
            {
                if (this.m_TypeDataContexts.ContainsKey(type) == true)
                {
                    items = new string[this.m_TypeDataContexts[type].Values.Count];
                    this.m_TypeDataContexts[type].Values.CopyTo(items, 0);                    
                }                
            }
            return items;
        }

		/// <summary>
		/// Gets the total number of managed objects
		/// </summary>
		public int ManagedObjectsCount
		{
			get
			{
				return this.m_Objects.Count;
			}
		}

		/// <summary>
		/// Finds the object in the manager, returning the ORM object.  Currently we
		/// only support "full" path resolution.   That is note the actual can not
		/// be resolved from an intermeditate path not known to the combiner.  This
		/// should be transparent to most calling services
		/// </summary>
		/// <param name="objectId">the object id</param>
		/// <returns>the object, or null if not found</returns>
		public IORMEnabled FindObject(string objectId)
		{
			DebugUtil.AssertNotNullOrEmpty(objectId);
			// Ids are normalised the same way as in Update, so lookups agree with stored keys;
			// surrounding whitespace is ignored.
			objectId = objectId.Replace('\\', OBJECTPATH_SEPERATOR_CHAR);
			objectId = objectId.Trim();
			using (m_Lock.SafeEnter())
			{
				IORMEnabled result = null;
				m_Objects.TryGetValue(objectId, out result);
				return result;
			}
		}

		/// <summary>
		/// Returns an ObjectID that can be used within a fully qualified
		/// queries.  Specifically if the object is tagged as delegating its ID
		/// to its parent, that the parent object id will be used.  Invalid
		/// objects will throw an exception
		/// </summary>
		/// <param name="obj">the object to return</param>
		/// <returns>the objectId</returns>
		public string GetQuerySafeObjectId(IORMEnabled obj)
		{
			if (obj == null) return string.Empty;

			if (obj is IORMDelegateIDToParent)
			{
				// Delegating objects take the id of their nearest ancestor that does not delegate,
				// walking up recursively; one without a parent throws.
				if (obj.Parent != null) return this.GetQuerySafeObjectId(obj.Parent);
				throw new InvalidOperationException();
			}
			else
			{
				if (obj.IsObjectIDValid == false) throw new InvalidOperationException();
				return obj.ObjectID;
			}
		}

		#region Transaction Support
		/// <summary>
		/// Creates a new transaction object which can be used to update the objects 
		/// </summary>
		/// <returns>the transaction</returns>
		public IORMTransaction Begin()
		{
			using (m_Lock.SafeEnter())
			{
				// The transaction is tracked until EndInternal removes it, which
				// ActiveTransactionsCount reflects.
				ORMTransactionImpl tx = new ORMTransactionImpl(this);
				m_ActiveTransactions.Add(tx);
				return tx;
			}
		}

		/// <summary>
		/// Ends a transaction, stating all of the items to their final state
		/// 1) update values
		/// 2) update indexes
		/// 3) update manager with new controls to indexes
		/// 4) update observers that objects have been created
		/// </summary>
		/// <param name="tx">the tx</param>
		public void End(IORMTransaction tx)
		{
			if (tx == null) return;
			tx.End();
		}

		/// <summary>
		/// Ends the transaction by wrapping the remaining dirty objects into locals and clearing them out
		/// </summary>
		/// <param name="tx">the transaction to end</param>
		private void EndInternal(ORMTransactionImpl tx)
		{
			// get all of the lists into local stuff
			ReadOnlyCollection<IORMEnabled> creates = tx.Get(TXOperation.Create);
			ReadOnlyCollection<IORMEnabled> deletes = tx.Get(TXOperation.Delete);
			ReadOnlyCollection<IORMEnabled> modifies = tx.Get(TXOperation.Modify);
			ReadOnlyCollection<IORMEnabled> refreshes = tx.Get(TXOperation.PendingRefresh);
			
			using (m_Lock.SafeEnter())
			{
				// mark this as being done
				this.m_ActiveTransactions.Remove(tx);
			}

			// end all updates
			foreach (IORMEnabled obj in creates) obj.EndUpdate();
			foreach (IORMEnabled obj in modifies) obj.EndUpdate();
			foreach (IORMEnabled obj in deletes) obj.EndUpdate();

			// notify anyone who is watching when we are done
			if (creates.Count > 0 || modifies.Count > 0 || deletes.Count > 0)
			{
				foreach (IORMListener listener in this.m_Listeners)
				{
					listener.OnORMUpdated(creates, modifies, deletes);
				}
			}

			// Refreshes run last, after listeners have seen the transaction's changes; with no
			// refresh provider registered there is nothing to refresh.
			if (refreshes.Count > 0)
			{
				IORMRefreshProvider provider = ServiceLocator.Get<IORMRefreshProvider>();
				foreach (IORMEnabled obj in refreshes)
				{
					provider?.Refresh(obj);
				}
			}
		}
		#endregion

		/// <summary>
		/// Adds an object
		/// </summary>
		/// <param name="obj">the object to add</param>
		private void Add(IORMEnabled obj)
		{
            DebugUtil.AssertNotNull(obj);
            using (m_Lock.SafeEnter())
			{
				if (m_Objects.ContainsKey(obj.ObjectID))
				{
					// Adding an id that already exists replaces the stored object rather than
					// throwing.
					m_Objects[obj.ObjectID] = obj;
				}
				else
				{
					m_Objects.Add(obj.ObjectID, obj);
				}
			}
		}

		/// <summary>
		/// Deletes an object
		/// </summary>
		/// <param name="obj">the object</param>
		private void Delete(IORMEnabled obj)
		{
			DebugUtil.AssertNotNull(obj);
			using (m_Lock.SafeEnter())
			{
				((IORMEnabledInternal)obj).Deleted = true;

				m_Objects.Remove(obj.ObjectID);
			}
		}

        /// <summary>
        /// Deletes an object given the path
        /// </summary>
        /// <param name="path">the path</param>
        public List<IORMEnabled> DeleteObjectByPath(string path)
        {
         
            // Matching is by substring, so any object whose id contains the path anywhere is
            // deleted, not only its descendants.
            using (m_Lock.SafeEnter())
            {
                var paths = m_Objects.Where(o => o.Key.Contains(path)).ToList();
                paths.ForEach(o => Delete(o.Value));
                return paths.Select(o => o.Value).ToList();
            }
        }

		/// <summary>
		/// Updates an object directly via its object id (usually preferred)
		/// </summary>
		/// <param name="objectId">the objectid to update</param>
		/// <param name="values">the values to update on the object</param>
		/// <param name="seqno">the seqno</param>
		/// <param name="tx">the transaction object</param>
		private void Update(string objectId, ORMValueTable values, uint seqno, ORMTransactionImpl tx)
		{
			DebugUtil.AssertNotNull(tx);
			DebugUtil.AssertNotNull(objectId);
			DebugUtil.AssertNotNull(values);

			IORMEnabled selected = null;

			objectId = objectId.Replace('\\', OBJECTPATH_SEPERATOR_CHAR);
			objectId = objectId.Trim();

			using (m_Lock.SafeEnter())
			{
				// find right object
				IORMEnabled subObject = null;
				string match = objectId;
				// The loop walks up the path one segment at a time, from "a/b/c" to "a/b" to "a",
				// until it finds or creates an ancestor that can reach the target, then stops on
				// an empty string.
				do
				{
					bool created = false;
					subObject = this.FindObject(match);
					if (subObject == null)
					{
						Type type = this.FindRegisteredType(match);
						if (type != null)
						{
							subObject = (IORMEnabled)Activator.CreateInstance(type);
							subObject.InitORM(match, null, tx);
							created = true;
						}
					}

					if (subObject != null)
					{
						// The target itself was found or created, so it is the one to update.
						if (StringUtil.MatchText(subObject.ObjectID, objectId))
						{
							selected = subObject;
							break;
						}

						if (subObject.Children != null)
						{
							// An existing ancestor is asked to create the missing child directly
							// for the full id.
							IORMEnabled child = subObject.Children.CreateChild(objectId, tx);
							if (child != null && StringUtil.MatchText(child.ObjectID, objectId))
							{
								selected = child;
								break;
							}
						}

						// A newly created intermediate object restarts the search from the full id
						// so deeper objects can now be resolved through it.
						if (created)
						{
							match = objectId;
							continue;
						}
					}
					match = StringUtil.LeftOf(match, OBJECTPATH_SEPERATOR, true);
				} while (match.Length > 0);
			}

			// unable to find a route to this object
			if (selected == null) return;

			try
			{
				// update it
				tx.Update(selected, values);
			}
			catch (Exception ex)
			{
				// Failures while applying values are wrapped so callers see a single ORMException
				// type.
				throw new ORMException("Failed to update object", ex);
			}
		}
	}
}
