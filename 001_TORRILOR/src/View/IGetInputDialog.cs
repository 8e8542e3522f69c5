/*
 * Dialog content that exposes the entered input as a string.
 */
using System;
using TORRILOR.Localization;
using TORRILOR.View;

namespace TORRILOR.View
{
  public interface IGetInputDialog : IDialogContent
  {
    String InputResult { get; }
  }
}
