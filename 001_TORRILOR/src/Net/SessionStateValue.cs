/*
 * Session connection states stored in a byte; Unknown is zero.
 */
namespace TORRILOR.Net
{
  public enum SessionStateValue : byte
  {
    Unknown = 0,
    Connecting,
    Connected,
    Disconnected,
    Reconnecting,
    ReconnectingPaused,
    ConnectionInterrupted
  }
}
