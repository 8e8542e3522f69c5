/*
 * An object that needs an explicit Initialize call, with disposal state from IDisposableEx.
 */
namespace TORRILOR.Util.Patterns
{
    public interface IInitializationRequired : IDisposableEx
    {
        bool IsInitialized { get; }
        void Initialize();
    }
}
