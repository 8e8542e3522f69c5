/*
 * Runs a detection step against a supplied results object.
 */
using TORRILOR.View;

namespace TORRILOR.Warden
{
  public interface IDetector
  {
    void Detect( WardenResults results );
  }
}
