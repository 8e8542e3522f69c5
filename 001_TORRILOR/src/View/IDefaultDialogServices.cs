/*
 * Dialog service that can also return dialog services for a given UI target.
 */
using System;
using TORRILOR.Service;

namespace TORRILOR.View
{
  public interface IDefaultDialogServices : IDialogServices, ICCFService, IDisposable
  {
    IDialogServices GetForTarget( object uiTarget );
  }
}
