/*
 * Checks input text for a dialog and returns whether it is acceptable.
 */
using TORRILOR.Localization;
using TORRILOR.View;

namespace TORRILOR.View
{
  public delegate bool ValidateInputCallback( IGetInputDialog source, string text );
}
