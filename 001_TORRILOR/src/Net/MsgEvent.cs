/*
 * Handler signature for events that carry a single message.
 */
namespace TORRILOR.Net
{
  public delegate void MsgEvent( IMsg msg );
}
