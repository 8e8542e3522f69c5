/*
 * Internal connection phases, from handshake through message processing to disconnection.
 */
namespace TORRILOR.Net.Impl
{
  enum ProtocolState
  {
    Connected,
    ProcessingHandShake,
    ProcessingMessages,
    Disconnected
  }
}
