using System;

namespace TORRILOR.Net
{
  public interface IMsgWithParameters : IMsg, IDisposable
  {
    /// <summary>
    /// Return number of parameters contained in a message.
    /// </summary>
    int ParamCount { get; }
    /// <summary>
    /// True when the message was encoded with a lookup table.
    /// </summary>
    bool UsesLookupTable { get; }
  }
}
