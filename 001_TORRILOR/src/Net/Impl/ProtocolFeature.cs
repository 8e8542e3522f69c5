namespace TORRILOR.Net.Impl
{
  /// <summary>
  /// Central controllable enumeration of protocol features beyond the handshake.
  /// </summary>
  public enum ProtocolFeature
  {
    /// <summary>
    /// Protocol features switched on after the hand-shake.
    /// </summary>
    MessageOptions,
    WriteBinaryParameters,
    ReadBinaryParameters,
  }
}
