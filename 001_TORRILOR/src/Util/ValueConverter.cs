/*
 * Converts an object to T; one overload also takes a default value.
 */
namespace TORRILOR.Util
{
  public interface ValueConverter<T>
  {
    T Convert( object val );
    T Convert( object val, T defValue );
  }
}
