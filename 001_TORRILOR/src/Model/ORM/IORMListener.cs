/*
 * Callback that receives the created, modified and deleted ORM objects as read-only collections.
 */
using System.Collections.ObjectModel;

namespace TORRILOR.Model.ORM
{
  public interface IORMListener
  {
    void OnORMUpdated( ReadOnlyCollection<IORMEnabled> Created, ReadOnlyCollection<IORMEnabled> Modified, ReadOnlyCollection<IORMEnabled> Deleted );
  }
}
