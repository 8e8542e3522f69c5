/*
 * Content hosted in a dialog, with its view, control, title, result, visibility and close events.
 */
using System;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.View
{
  public interface IDialogContent
  {
    event EventHandler DialogClosed;
    event EventHandler DialogVisibilityChanged;

    IView View { get; set; }
    object Control { get; }

    String Title { get; }
    bool AllowResize { get; }
    bool AllowMultipleInstances { get; }
    PDialogResult DialogContentResult { get; }
    bool IsToolWindow { get; set; }

    bool IsDialogVisible { get; set; }
    bool IsClosed { get; }

    bool CanClose();
    void Close( PDialogResult result );

    bool ShowCloseButton { get; set; }

    /// <summary>
    /// Fully qualified because the System and TORRILOR.Util imports both bring in an Action, so the
    /// bare name would be ambiguous.
    /// </summary>
    void AddCloseAction( TORRILOR.Util.Action action );
  }


}
