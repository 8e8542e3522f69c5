/*
 * Owns Session objects, reports whether it allows several of them, and sends the origin IP.
 */
using TORRILOR.Util.Patterns;

namespace TORRILOR.Net
{
  public interface ISessionOwner : IOwner<Session>
  {
    void Send_OriginIP();
    bool AllowMultiple { get; }
  }
}
