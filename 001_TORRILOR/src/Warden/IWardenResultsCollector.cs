/*
 * Creates results per request, adds them or sends them as alerts, and holds a settable upload
 * rate.
 */
using TORRILOR.Service;

namespace TORRILOR.Warden
{
  public interface IWardenResultsCollector
  {
    int WardenUploadRate { get; set; }
    WardenResults CreateResults( string requestId, bool isAutoDetect );
    void AddResult( WardenResults results );
    void SendAlert( WardenResults results );
  }
}
