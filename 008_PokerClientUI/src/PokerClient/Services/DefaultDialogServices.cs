/*
 * Implements the dialog service as a thin pass-through: each show, input, progress and
 * folder-browse call is forwarded unchanged, with the same arguments, to the IDialogServices given
 * to the constructor, and its result is returned as is. GetForTarget can pick a more specific
 * service for a UI element by asking DialogHelper for a parent dialog service, and falls back to
 * this instance otherwise. The service lifecycle members do no work, so there is no setup or
 * teardown step to call in any order.
 */
namespace TORRILOR.View
{
	#region Using Directives

	using System;
	using System.Windows;

	using TORRILOR.Localization;
	using TORRILOR.Service;
	using TORRILOR.Threading;
	using TORRILOR.View;

	using CommonUI.Util;

	#endregion Using Directives

	public class DefaultDialogServices : IDefaultDialogServices
	{
		#region Construction

		/// <summary>
		/// The proxy is stored without a null check, so a null proxy only fails, with a
		/// NullReferenceException, when a dialog member is first called. GetForTarget never uses
		/// it.
		/// </summary>
		public DefaultDialogServices(IDialogServices proxyServices)
		{
			m_ProxyServices = proxyServices;
		}

		#endregion Construction

		#region IDefaultDialogServices Members

		/// <summary>
		/// A null target returns this instance at once. Otherwise the target is passed to
		/// DialogHelper as a FrameworkElement, or as null if it is not one, and any service found
		/// is returned in place of this default.
		/// </summary>
		public IDialogServices GetForTarget(object uiTarget)
		{
			if (uiTarget == null)
			{
				return this;
			}

			IDialogServices services = DialogHelper.GetParentDialogService(uiTarget as FrameworkElement);
			if (services != null)
			{
				return services;
			}

			return this;
		}

		#endregion IDefaultDialogServices Members

		#region IDialogServices Members

		public IDialogContent ShowMessage(TranslationId id)
		{
			return m_ProxyServices.ShowMessage(id);
		}

		public IDialogContent ShowMessage(TranslationId message, TranslationId caption)
		{
			return m_ProxyServices.ShowMessage(message, caption);
		}

		public IDialogContent ShowMessage(
			TranslationId message, TranslationId caption, PMessageBoxButton button)
		{
			return m_ProxyServices.ShowMessage(message, caption, button);
		}

		public IDialogContent ShowMessage(TranslatedText message)
		{
			return m_ProxyServices.ShowMessage(message);
		}

		public IDialogContent ShowMessage(
			TranslatedText message, TranslatedText caption, PMessageBoxButton button)
		{
			return m_ProxyServices.ShowMessage(message, caption, button);
		}

		public IDialogContent ShowMessage(
			TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal)
		{
			return m_ProxyServices.ShowMessage(message, caption, button, modal);
		}

		public IDialogContent ShowMessage(
			TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal, TimeSpan timeOut)
		{
			return m_ProxyServices.ShowMessage(message, caption, button, modal, timeOut);
		}

        public IDialogContent ShowError(TranslatedText message, bool modal = false)
        {
            return m_ProxyServices.ShowError(message, modal);
        }

		public T ShowDialog<T>() where T : class, IDialogContent
		{
			return m_ProxyServices.ShowDialog<T>();
		}
		public T ShowDialog<T>(PDialogModalMode mode) where T : class, IDialogContent
		{
			return m_ProxyServices.ShowDialog<T>(mode);
		}

		public IDialogContent ShowDialog(
			IDialogContent content, PDialogModalMode mode)
		{
			return m_ProxyServices.ShowDialog(content, mode);
		}

		public T ShowDialog<T>(PDialogModalMode mode, TimeSpan timeOut) where T : class, IDialogContent
		{
			return m_ProxyServices.ShowDialog<T>(mode, timeOut);
		}

		public IDialogContent ShowDialog(
			IDialogContent content, PDialogModalMode mode, TimeSpan timeOut)
		{
			return m_ProxyServices.ShowDialog(content, mode, timeOut);
		}

		public IDialogContent ShowDialog(
			IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded)
		{
			return m_ProxyServices.ShowDialog(content, mode, timeOut, embedded);
		}

		public IDialogContent ShowDialog(
			IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded, bool bActivate)
		{
			return m_ProxyServices.ShowDialog(content, mode, timeOut, embedded, bActivate);
		}

		public IGetInputDialog GetInput(TranslatedText message, TranslatedText caption, string initialValue, bool modal, ValidateInputCallback validationCallback)
		{
			return m_ProxyServices.GetInput(message, caption, initialValue, modal, validationCallback);
		}

		public IDialogContent ShowProgress(IProgress progress, PDialogModalMode mode, bool embedded)
		{
			return m_ProxyServices.ShowProgress(progress, mode, embedded);
		}

		public bool BrowseFolderDialog(out string selectedFolder, string initialDirectory)
		{
			return m_ProxyServices.BrowseFolderDialog(out selectedFolder, initialDirectory);
		}

		#endregion IDialogServices Members

		#region ICCFService Members

		/// <summary>
		/// Always reports as initialized, and InitializeOnRegister is false, so nothing has to call
		/// Initialize before the forwarding members are used.
		/// </summary>
		public bool IsInitialized
		{
			get
			{
				return true;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return false;
			}
		}

		public void Initialize()
		{
		}

		public bool InitializeOnRegister
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Does nothing: the proxy is not disposed by this instance, and IsDisposed still reports
		/// false afterwards.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion ICCFService Members

		#region Variables

		/// <summary>
		/// Receives every forwarding call; it is set once in the constructor and never reassigned.
		/// </summary>
		private IDialogServices m_ProxyServices;

		#endregion Variables
	}
}
