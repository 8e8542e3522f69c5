/*
 * Exposes an owner of type T and raises OwnerChanged for changes of owner.
 */
namespace TORRILOR.Util.Patterns
{
  public delegate void OwnerEvent( object sender );

  public interface IHasOwner<T, OwnedT> where T : IOwner<OwnedT>
  {
    event OwnerEvent OwnerChanged;
    T Owner { get; }
  }
}
