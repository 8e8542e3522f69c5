/*
 * Local Func delegates, not interchangeable with System.Func of the same shape.
 */
namespace TORRILOR.Util
{
  public delegate TResult Func<TResult>();
  public delegate TResult Func<T, TResult>( T arg );
}
