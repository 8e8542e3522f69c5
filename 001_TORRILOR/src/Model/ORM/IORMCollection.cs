using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model.ORM
{
  /// <summary>
  /// A bindable child collection of ORM objects. Every change is made through an IORMTransaction,
  /// so listeners are told about the change when that transaction ends.
  /// </summary>
  public interface IORMCollection : IBindableCollection, INotifyPropertyChanged, INotifyCollectionChanged
  {
    /// <summary>
    /// Number of children at present. It may change once a transaction ends.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Creates a child with the given id and registers it under tx. Objects built with new must go
    /// through IORMTransaction.Add instead.
    /// </summary>
    IORMEnabled CreateChild( string id, IORMTransaction tx );
    /// <summary>
    /// Returns whether an object with that id was removed.
    /// </summary>
    bool Delete( string id, IORMTransaction tx );

    /// <summary>
    /// Bulk deletion method for list-based management -- less overhead than delete
    /// </summary>
    /// <param name="deleteList"></param>
    void Delete( List<string> deleteList, ORMManager.DeleteMode mode, IORMTransaction tx );

    /// <summary>
    /// Bulk deletion method for list-based management -- less overhead than delete
    /// </summary>
    void Clear( IORMTransaction tx );
  }

  /// <summary>
  /// Add that is kept off the public interface, so callers cannot bypass a transaction.
  /// </summary>
  public interface IORMCollectionInternal
  {
    void Add( IORMEnabled obj );
  }
}
