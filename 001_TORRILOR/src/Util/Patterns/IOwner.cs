/*
 * Exposes the items an owner holds as an enumerable.
 */
using System.Collections.Generic;

namespace TORRILOR.Util.Patterns
{
  public interface IOwner<T>
  {
    IEnumerable<T> OwnershipList { get; }
  }
}
