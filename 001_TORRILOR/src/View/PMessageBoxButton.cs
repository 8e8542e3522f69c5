/*
 * Button sets with values 0 and 1, then 3 to 6; no member has 2.
 */
using TORRILOR.Localization;
using TORRILOR.View;

namespace TORRILOR.View
{
  public enum PMessageBoxButton
  {
    OK,
    OKCancel,
    YesNoCancel = 3,
    YesNo = 4,
    YesOnly = 5,
    OkCancelRetry = 6
  }
}
