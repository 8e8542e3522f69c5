using System;
using TORRILOR.Service;

namespace TORRILOR.Model.ORM
{
  /// <summary>
  /// Hook run for refreshes that happen outside any transaction.
  /// </summary>
  public interface IORMRefreshProvider : ICCFService, IDisposable
  {
    /// <summary>
    /// This is a scheduled Refresh of an existing ORM Object -- not during the context of an update.
    /// It is also not within an ORM transaction so it cannot modify the ORM.  However, it may populate
    /// any values, give custom properties, or other default values.
    /// 
    /// Notably, this exists to support the Pending Bonuses support which has to sync datastores outside of the game model,
    /// and which pre-exist certain game types completely.
    /// </summary>
    /// <param name="obj"></param>
    void Refresh( IORMEnabled obj );
  }
}
