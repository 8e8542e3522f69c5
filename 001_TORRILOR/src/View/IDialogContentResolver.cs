/*
 * Service that creates dialog content instances by type, limited to classes.
 */
using TORRILOR.Service;
using System;

namespace TORRILOR.View
{
  public interface IDialogContentResolver : ICCFService, IDisposable
  {
    T CreateDialogContentInstance<T>() where T : class, IDialogContent;
  }
}
