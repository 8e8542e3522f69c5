/*
 * Minimal view contract: look up a service by reference type.
 */
namespace TORRILOR.View
{
  public interface IView
  {
    T GetService<T>() where T : class;
  }
}
