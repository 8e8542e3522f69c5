/*
 * Game view states; Loading is zero, so an unset value reads Loading.
 */
namespace TORRILOR.View
{
  public enum GameViewState
  {
    Loading,
    Connecting,
    Reconnecting,
    Running,
    Closing,
    Closed,
    ReconnectingPaused,
    ConnectionInterrupted
  }
}
