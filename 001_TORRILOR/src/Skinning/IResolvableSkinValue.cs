/*
 * A skin value computed on demand and returned untyped as object.
 */
namespace TORRILOR.Skinning
{
  public interface IResolvableSkinValue
  {
    object Resolve();
  }
}
