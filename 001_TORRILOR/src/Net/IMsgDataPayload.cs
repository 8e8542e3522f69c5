/*
 * A message whose payload is a raw byte array that can be read and replaced.
 */
using System;

namespace TORRILOR.Net
{
  public interface IMsgDataPayload : IMsg, IDisposable
  {
    byte[] BinaryBlob
    {
      get;
      set;
    }
  }
}
