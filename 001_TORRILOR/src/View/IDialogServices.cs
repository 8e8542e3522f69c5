/*
 * Shows message boxes, errors, input prompts, progress and custom dialogs. The overloads widen
 * step by step, adding caption, buttons, modality, timeout, embedding and activation. Most return
 * the shown IDialogContent, so callers can watch it or close it.
 */
using System;

using TORRILOR.Localization;
using TORRILOR.Threading;
using TORRILOR.View;

namespace TORRILOR.View
{
  public interface IDialogServices
  {
    /// <summary>
    /// TranslationId overloads take identifiers; the TranslatedText overloads below take text
    /// objects instead.
    /// </summary>
    IDialogContent ShowMessage( TranslationId id );
    IDialogContent ShowMessage( TranslationId message, TranslationId caption );
    IDialogContent ShowMessage( TranslationId message, TranslationId caption, PMessageBoxButton button );

    IDialogContent ShowMessage( TranslatedText message );
    IDialogContent ShowMessage( TranslatedText message, TranslatedText caption, PMessageBoxButton button );
    IDialogContent ShowMessage( TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal );
    IDialogContent ShowMessage( TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal, TimeSpan timeOut );

    IDialogContent ShowError( TranslatedText message, bool modal = false );

    /// <summary>
    /// The callback receives the dialog and the current text and returns a bool for whether to
    /// accept it.
    /// </summary>
    IGetInputDialog GetInput( TranslatedText message, TranslatedText caption, string initialValue, bool modal, ValidateInputCallback validationCallback );
    IDialogContent ShowProgress( IProgress progress, PDialogModalMode mode, bool embedded );

    /// <summary>
    /// Generic forms take no content, so they produce the T instance themselves; the others take an
    /// existing instance.
    /// </summary>
    T ShowDialog<T>() where T : class, IDialogContent;
    T ShowDialog<T>( PDialogModalMode mode ) where T : class,IDialogContent;
    IDialogContent ShowDialog( IDialogContent content, PDialogModalMode mode );
    T ShowDialog<T>( PDialogModalMode mode, TimeSpan timeOut ) where T : class, IDialogContent;
    IDialogContent ShowDialog( IDialogContent content, PDialogModalMode mode, TimeSpan timeOut );
    IDialogContent ShowDialog(IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded);

    IDialogContent ShowDialog( IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded, bool bActivate );

    /// <summary>
    /// Returns a bool and passes the chosen folder through the out parameter.
    /// </summary>
    bool BrowseFolderDialog( out string selectedFolder, string initialDirectory );
  }
}
