using System;
using System.Collections.Generic;

namespace TORRILOR.Model.ORM
{
  /// <summary>
  /// An ORM transaction that can be used to create, update, and delete ORM objects.
  /// When the ORM transaction is disposed the existing listeners will be updated with 
  /// the changes.
  /// It is thread safe to use this object as a single thread.
  /// </summary>
  public interface IORMTransaction : IDisposable
  {
    /// <summary>
    /// The manager that owns this transaction and the cache it changes.
    /// </summary>
    ORMManager Manager
    {
      get;
    }

    /// <summary>
    /// Adds the specified ORM enabled object to the cache.
    /// This should only be called for ORMs that have been created using new, not IORMCollection.CreateChild.
    /// </summary>
    /// <param name="obj">The new object.</param>
    void Add( IORMEnabled obj );

    /// <summary>
    /// Deletes an ORM object by ID.
    /// </summary>
    /// <param name="objectId">Id of the ORM to delete.</param>
    void Delete( string objectId );

    /// <summary>
    /// Deletes the specified ORM eanbled object.
    /// </summary>
    /// <param name="obj">The object to delete.</param>
    void Delete( IORMEnabled obj );

    /// <summary>
    /// Optimized deletion for scalable data sources -- deletions triggered from server updates should arrive as batches rather than individually
    /// as this method facilitates.
    /// 
    /// The implementation is responsible for querying the existance of all the ids in the list before deleting them, and then removing those that
    /// do exist from the ORM Collection.
    /// 
    /// Note that DeleteMode.Delete does not propogate deletes to children, so if you need that effect you need to do a delete on the child
    /// for each list item.
    /// </summary>
    /// <param name="parentObjectId">The option parent ID to constrain deletions to.</param>
    /// <param name="deleteList">A list of object ID's to delete.</param>
    void Delete( string parentObjectId, List<string> deleteList, ORMManager.DeleteMode mode );

    /// <summary>
    /// Partial update API -- will call BeginUpdate() and EndUpdate() on the target object.
    /// </summary>
    /// <param name="objectId"></param>
    /// <param name="values"></param>
    void Update( string objectId, ORMValueTable values );

    /// <summary>
    /// Partial update API for an object that it does not know the object ID for.
    /// Will call BeginUpdate() and EndUpdate() on the target object.
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="values"></param>
    void Update( IORMEnabled obj, ORMValueTable values );
    /// <summary>
    /// Refreshes obj inside this transaction.
    /// </summary>
    void Refresh( IORMEnabled obj );

    /// <summary>
    /// Ends the transaction.
    /// 
    /// Equivalent to Dispose()
    /// </summary>
    void End();
  }
}
