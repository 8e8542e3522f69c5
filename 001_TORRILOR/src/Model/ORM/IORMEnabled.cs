/*
 * Defines an object tracked by the ORM, with an ID, a parent, children and a delete mode. Its
 * values change inside a BeginUpdate and EndUpdate bracket, which IORMTransaction.Update wraps
 * around the call.
 */
namespace TORRILOR.Model.ORM
{
  public interface IORMEnabled
  {
    string ObjectID
    {
      get;
    }

    IORMEnabled Parent
    {
      get;
    }

    IORMCollection Children
    {
      get;
    }

    ORMDeleteMode DeleteMode
    {
      get;
    }

    // Used internally by ORM only
    void InitORM( string id, IORMEnabled parent, IORMTransaction tx );

    bool IsUpdating
    {
      get;
    }

    bool IsObjectIDValid
    {
      get;
    }

    void BeginUpdate();
    void UpdateValues( ORMValueTable values, IORMTransaction tx );
    void EndUpdate();

    void Refresh(); // non-transactional refresh
  }

  /// <summary>
  /// A separate interface that holds only a settable deleted flag, apart from the public contract.
  /// </summary>
  public interface IORMEnabledInternal
  {
    bool Deleted
    {
      get;
      set;
    }
  }
}
