using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Windows.Threading;

using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.View;

using CommonUI.Adorners;
using CommonUI.Dialogs;
using CommonUI.Dialogs.Content;
using CommonUI.Layouts;
using CommonUI.Service;

namespace CommonUI.Windows
{
	/// <summary>
	/// Indicates how the window placement will work.
	/// </summary>
	public enum BaseWindowStartupLocation
	{
		/// <summary>
		/// Indicates that the placement of the window will be handled manually.
		/// </summary>
		Manual,
		/// <summary>
		/// Indicates that the window should be centered to its owner.
		/// </summary>
		CenterOwner,
		/// <summary>
		/// Indicates that the window should be centered to the screen.
		/// </summary>
		CenterScreen,
	}

	/// <summary>
	/// Indicates the general type of window that is being displayed.
	/// This is useful for windows such as the BrowserWindow, where additional,
	/// functionality needs to be made available based on what type of window
	/// we are viewing the URL in.
	/// </summary>
	public enum WindowType
	{
		/// <summary>
		/// Default value 0, used when no window type is given.
		/// </summary>
		Unknown,
		/// <summary>
		/// Indicates that this window is a dialog.
		/// </summary>
		Dialog,
		/// <summary>
		/// Indicates that this window is a tool window.  The chat window for example would be a ToolWindow,
		/// as well as the MessageBoxEx window.
		/// </summary>
		ToolWindow,
		/// <summary>
		/// Indicates that this window is a browser window
		/// </summary>
		BrowserWindow,
		/// <summary>
		/// Indicates that this is the lobby window (Stash, and Customize Uniform):
		/// </summary>
		LobbyWindow,
		/// <summary>
		/// Indicates that this is the Main Game Window.
		/// </summary>
		GameWindow,
		/// <summary>
		/// Indicates that this is the Flash Game Window
		/// </summary>
		FlashGameWindow,
		/// <summary>
		/// Indicates that this is the Tournament Lobby
		/// </summary>
		TournamentLobby,
		/// <summary>
		/// Indicates that this is the Player Stats Window
		/// </summary>
		PlayerStatsWindow,

		/// <summary>
		/// Indicates that this is the Docked Window
		/// </summary>
		FloatingDockWindow,

		/// <summary>
		/// Indicates that this is a window showing the hand history
		/// </summary>
		HistoryWindow,

		/// <summary>
		/// Indicates that this is a small rectangular window (the quick balance)
		/// </summary>
		RectangleWindow
	}

	/// <summary>
	/// The base of the application's windows: it shows dialogs for its content (IDialogServices),
	/// hands out services (IView), takes part in the window layouts under its layout identifier,
	/// and closes only when its dialogs allow it.
	/// </summary>
	public class BaseWindow : Window, IDialogServices, IView
	{
		#region Dependency Properties

		/// <summary>Whether the title bar shows the minimize button.</summary>
		public static readonly DependencyProperty ShowMinimizeButtonProperty =
			DependencyProperty.Register("ShowMinimizeButton", typeof(bool), typeof(BaseWindow), new FrameworkPropertyMetadata(true));

		/// <summary>Whether the title bar shows the maximize button.</summary>
		public static readonly DependencyProperty ShowMaximizeButtonProperty =
			DependencyProperty.Register("ShowMaximizeButton", typeof(bool), typeof(BaseWindow), new FrameworkPropertyMetadata(true));

		/// <summary>Whether the title bar shows the close button.</summary>
		public static readonly DependencyProperty ShowCloseButtonProperty =
			DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(BaseWindow), new FrameworkPropertyMetadata(true));

		#endregion Dependency Properties

		#region Fields

		private WindowType m_WindowType;
		private readonly List<DialogRecord> m_Dialogs = new List<DialogRecord>();
		private WindowLayoutIdentifier m_WindowLayoutIdentifier;
		private bool m_bClosing;
		private bool m_bClosed;
		private bool m_bInLayout;
		private int m_OwnerModalCount;
		private Adorner m_DimAdorner;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Creates a window of no particular type.
		/// </summary>
		public BaseWindow()
			: this(WindowType.Unknown)
		{
		}

		/// <summary>
		/// Creates a window of the type, with no layout slot of its own.
		/// </summary>
		public BaseWindow(WindowType windowType)
			: this(windowType, WindowLayoutIdentifier.Empty)
		{
		}

		/// <summary>
		/// Creates a window of the type that keeps its place in the layouts under the identifier.
		/// </summary>
		public BaseWindow(WindowType windowType, WindowLayoutIdentifier windowLayoutIdentifier)
		{
			m_WindowType = windowType;
			m_WindowLayoutIdentifier = windowLayoutIdentifier;
			Loaded += OnBaseWindowLoaded;
			LocationChanged += OnBaseWindowMoved;
			SizeChanged += OnBaseWindowMoved;
		}

		#endregion Constructors

		#region Properties

		/// <summary>The kind of window.</summary>
		public WindowType WindowType
		{
			get { return m_WindowType; }
			protected set { m_WindowType = value; }
		}

		/// <summary>The window's slot in the window layouts.</summary>
		public WindowLayoutIdentifier WindowLayoutIdentifier
		{
			get { return m_WindowLayoutIdentifier; }
			set { m_WindowLayoutIdentifier = value; }
		}

		/// <summary>The user's game options (the default profile).</summary>
		public GameOptionsProfile GameOptions
		{
			get
			{
				GameOptionsManager manager = ServiceLocator.Get<GameOptionsManager>();
				return manager == null ? null : manager.Default;
			}
		}

		/// <summary>Whether the title bar shows the minimize button.</summary>
		public bool ShowMinimizeButton
		{
			get { return (bool)GetValue(ShowMinimizeButtonProperty); }
			set { SetValue(ShowMinimizeButtonProperty, value); }
		}

		/// <summary>Whether the title bar shows the maximize button.</summary>
		public bool ShowMaximizeButton
		{
			get { return (bool)GetValue(ShowMaximizeButtonProperty); }
			set { SetValue(ShowMaximizeButtonProperty, value); }
		}

		/// <summary>Whether the title bar shows the close button.</summary>
		public bool ShowCloseButton
		{
			get { return (bool)GetValue(ShowCloseButtonProperty); }
			set { SetValue(ShowCloseButtonProperty, value); }
		}

		/// <summary>True once the window has closed.</summary>
		public bool IsClosed
		{
			get { return m_bClosed; }
		}

		/// <summary>True while the window is closing.</summary>
		public bool IsClosing
		{
			get { return m_bClosing && !m_bClosed; }
		}

		/// <summary>True while closing or once closed.</summary>
		public bool IsClosingOrClosed
		{
			get { return m_bClosing || m_bClosed; }
		}

		/// <summary>The dialogs open for this window.</summary>
		public IList<DialogRecord> Dialogs
		{
			get { return m_Dialogs.ToArray(); }
		}

		#endregion Properties

		#region Closing

		/// <summary>
		/// False when one of the window's open dialogs does not allow closing.
		/// </summary>
		public virtual bool CanClose()
		{
			foreach (DialogRecord record in m_Dialogs.ToArray())
			{
				if (!record.Content.IsClosed && !record.Content.CanClose())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Closes the window when it may close; true when it is closing or closed afterwards.
		/// </summary>
		public virtual bool TryClose()
		{
			if (IsClosingOrClosed)
			{
				return true;
			}
			if (!CanClose())
			{
				return false;
			}
			Close();
			return IsClosingOrClosed;
		}

		/// <summary>
		/// Keeps the window open when CanClose says no, and then asks TryClose, which may prompt
		/// (a seated table asks to leave) and close the window once answered.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!m_bClosing && !CanClose())
			{
				e.Cancel = true;
				// Asked once this closing has ended: closing again inside it throws.
				Dispatcher.BeginInvoke(new System.Action(() => TryClose()));
			}
			base.OnClosing(e);
			m_bClosing = !e.Cancel;
		}

		/// <summary>
		/// Closes the window's dialogs and takes it out of the layouts.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			m_bClosed = true;
			foreach (DialogRecord record in m_Dialogs.ToArray())
			{
				if (!record.Content.IsClosed)
				{
					record.Content.Close(PDialogResult.Cancel);
				}
			}
			if (m_bInLayout)
			{
				m_bInLayout = false;
				WindowLayoutService service = ServiceLocator.Get<WindowLayoutService>();
				if (service != null)
				{
					service.RemoveWindow(this);
				}
			}
			base.OnClosed(e);
		}

		#endregion Closing

		#region Placement

		/// <summary>
		/// Moves and sizes the window to the rectangle (WPF units), restoring it first when
		/// minimized or maximized.
		/// </summary>
		public virtual void MoveWindow(Rect rc)
		{
			if (rc.IsEmpty)
			{
				return;
			}
			if (WindowState != WindowState.Normal)
			{
				WindowState = WindowState.Normal;
			}
			Left = rc.Left;
			Top = rc.Top;
			if (rc.Width > 0)
			{
				Width = rc.Width;
			}
			if (rc.Height > 0)
			{
				Height = rc.Height;
			}
		}

		/// <summary>
		/// Moves and sizes the window to the rectangle.
		/// </summary>
		public void MoveWindow(System.Drawing.Rectangle rc)
		{
			MoveWindow(new Rect(rc.X, rc.Y, rc.Width, rc.Height));
		}

		/// <summary>
		/// Moves and sizes the window.
		/// </summary>
		public void MoveWindow(double left, double top, double width, double height)
		{
			MoveWindow(new Rect(left, top, Math.Max(0, width), Math.Max(0, height)));
		}

		/// <summary>
		/// Flashes the task bar button until the window is activated (true), or stops it (false).
		/// </summary>
		public void FlashWindow(bool flash)
		{
			IntPtr handle = new WindowInteropHelper(this).Handle;
			if (handle == IntPtr.Zero)
			{
				return;
			}
			FLASHWINFO info = new FLASHWINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
			info.hwnd = handle;
			info.dwFlags = flash ? FLASHW_ALL | FLASHW_TIMERNOFG : FLASHW_STOP;
			info.uCount = flash ? uint.MaxValue : 0;
			FlashWindowEx(ref info);
		}

		private void OnBaseWindowLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= OnBaseWindowLoaded;
			if (m_bInLayout || IsClosingOrClosed || DesignMode.IsDesignMode)
			{
				return;
			}
			WindowLayoutService service = ServiceLocator.Get<WindowLayoutService>();
			if (service != null)
			{
				m_bInLayout = true;
				service.AddWindow(this);
			}
		}

		private void OnBaseWindowMoved(object sender, EventArgs e)
		{
			if (!m_bInLayout || IsClosingOrClosed || WindowState != WindowState.Normal)
			{
				return;
			}
			WindowLayoutService service = ServiceLocator.Get<WindowLayoutService>();
			if (service != null)
			{
				service.NotifyWindowMoved(this);
			}
		}

		#endregion Placement

		#region IView

		/// <summary>
		/// The window itself for the services it provides (dialogs, view), else the registered
		/// service.
		/// </summary>
		public T GetService<T>() where T : class
		{
			T self = this as T;
			if (self != null)
			{
				return self;
			}
			return ServiceLocator.Get<T>();
		}

		#endregion IView

		#region Dialogs

		/// <summary>
		/// Called for each dialog the window creates, before it is shown.
		/// </summary>
		protected virtual void OnDialogCreated(DialogRecord dialogRecord)
		{
		}

		/// <summary>
		/// The open dialog of the content type, or null.
		/// </summary>
		public T FindDialog<T>() where T : class, IDialogContent
		{
			return FindDialog(typeof(T)) as T;
		}

		/// <summary>Shows a message with an OK button.</summary>
		public IDialogContent ShowMessage(TranslationId id)
		{
			return ShowMessage(new TranslatedText(id));
		}

		/// <summary>Shows a message with a caption and an OK button.</summary>
		public IDialogContent ShowMessage(TranslationId message, TranslationId caption)
		{
			return ShowMessage(message, caption, PMessageBoxButton.OK);
		}

		/// <summary>Shows a message with a caption and the buttons.</summary>
		public IDialogContent ShowMessage(TranslationId message, TranslationId caption, PMessageBoxButton button)
		{
			return ShowMessage(new TranslatedText(message), new TranslatedText(caption), button);
		}

		/// <summary>Shows a message, under the window's title, with an OK button.</summary>
		public IDialogContent ShowMessage(TranslatedText message)
		{
			return ShowMessage(message, TranslatedText.FromString(Title), PMessageBoxButton.OK);
		}

		/// <summary>Shows a message window-modally.</summary>
		public IDialogContent ShowMessage(TranslatedText message, TranslatedText caption, PMessageBoxButton button)
		{
			return ShowMessage(message, caption, button, true);
		}

		/// <summary>Shows a message, window-modal or not.</summary>
		public IDialogContent ShowMessage(TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal)
		{
			return ShowMessage(message, caption, button, modal, TimeSpan.Zero);
		}

		/// <summary>Shows a message that closes itself (as Cancel) after the time out, when one is given.</summary>
		public IDialogContent ShowMessage(TranslatedText message, TranslatedText caption, PMessageBoxButton button, bool modal, TimeSpan timeOut)
		{
			MessageBoxContent content = new MessageBoxContent(message, caption, button);
			return ShowDialog(content, modal ? PDialogModalMode.Modal : PDialogModalMode.ModelessChild, timeOut);
		}

		/// <summary>Shows an error message with an OK button.</summary>
		public IDialogContent ShowError(TranslatedText message, bool modal = false)
		{
			return ShowMessage(message, TranslatedText.FromString(Title), PMessageBoxButton.OK, modal);
		}

		/// <summary>Asks for a line of text.</summary>
		public IGetInputDialog GetInput(TranslatedText message, TranslatedText caption, string initialValue, bool modal, ValidateInputCallback validationCallback)
		{
			InputDialogContent content = new InputDialogContent(message, caption, initialValue, validationCallback);
			ShowDialog(content, modal ? PDialogModalMode.Modal : PDialogModalMode.ModelessChild);
			return content;
		}

		/// <summary>Shows an operation's progress.</summary>
		public IDialogContent ShowProgress(IProgress progress, PDialogModalMode mode, bool embedded)
		{
			return ShowDialog(new ProgressDialogContent(progress), mode, TimeSpan.Zero, embedded);
		}

		/// <summary>Shows a new dialog of the type as a child of the window.</summary>
		public T ShowDialog<T>() where T : class, IDialogContent
		{
			return ShowDialog<T>(PDialogModalMode.ModelessChild);
		}

		/// <summary>Shows a new dialog of the type (or the open one, when only one is allowed).</summary>
		public T ShowDialog<T>(PDialogModalMode mode) where T : class, IDialogContent
		{
			return ShowDialog<T>(mode, TimeSpan.Zero);
		}

		/// <summary>Shows a new dialog of the type, closing itself after the time out when one is given.</summary>
		public T ShowDialog<T>(PDialogModalMode mode, TimeSpan timeOut) where T : class, IDialogContent
		{
			T existing = FindDialog<T>();
			if (existing != null && !existing.AllowMultipleInstances)
			{
				return (T)ShowDialog(existing, mode, timeOut);
			}
			return (T)ShowDialog(CreateContent<T>(), mode, timeOut);
		}

		/// <summary>Shows the content.</summary>
		public IDialogContent ShowDialog(IDialogContent content, PDialogModalMode mode)
		{
			return ShowDialog(content, mode, TimeSpan.Zero);
		}

		/// <summary>Shows the content, closing it after the time out when one is given.</summary>
		public IDialogContent ShowDialog(IDialogContent content, PDialogModalMode mode, TimeSpan timeOut)
		{
			return ShowDialog(content, mode, timeOut, false);
		}

		/// <summary>Shows the content, embedded in the window when asked and the window can.</summary>
		public IDialogContent ShowDialog(IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded)
		{
			return ShowDialog(content, mode, timeOut, embedded, true);
		}

		/// <summary>
		/// Shows the content. A content type allowing one instance that is already open is brought
		/// forward instead. Modeless shows it on its own; the application-modal modes (Application,
		/// System, ModalSystem) wait until it closes; the other modes show it owned by this window,
		/// the owner-modal ones modally, keeping the window disabled (blurred or dimmed where the
		/// mode says) and returning when it closes. A time out closes it as Cancel.
		/// </summary>
		public IDialogContent ShowDialog(IDialogContent content, PDialogModalMode mode, TimeSpan timeOut, bool embedded, bool bActivate)
		{
			if (content == null)
			{
				throw new ArgumentNullException("content");
			}

			DialogRecord open = m_Dialogs.FirstOrDefault(r => r.Content == content
				|| (!content.AllowMultipleInstances && !r.Content.IsClosed && r.Content.GetType() == content.GetType()));
			if (open != null)
			{
				if (bActivate && !open.IsEmbedded)
				{
					open.Window.Activate();
				}
				return open.Content;
			}

			if (content.View == null)
			{
				content.View = this;
			}

			DialogRecord record;
			EmbeddedDialog embeddedHost = embedded ? FindEmbeddedDialogHost() : null;
			if (embeddedHost != null)
			{
				embeddedHost.SetContent(content);
				embeddedHost.Visibility = Visibility.Visible;
				record = new DialogRecord(this, content, mode, true);
			}
			else
			{
				PopupDialog popup = new PopupDialog();
				popup.SetContent(content);
				popup.ShowActivated = bActivate;
				if (mode != PDialogModalMode.Modeless && CanOwn)
				{
					popup.Owner = this;
				}
				else
				{
					popup.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}
				record = new DialogRecord(popup, content, mode, false);
			}

			m_Dialogs.Add(record);
			content.DialogClosed += (sender, args) => m_Dialogs.Remove(record);
			OnDialogCreated(record);

			if (timeOut > TimeSpan.Zero)
			{
				DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher);
				timer.Interval = timeOut;
				timer.Tick += (sender, args) =>
				{
					timer.Stop();
					if (!content.IsClosed)
					{
						content.Close(PDialogResult.Cancel);
					}
				};
				content.AddCloseAction(() => timer.Stop());
				timer.Start();
			}

			if (record.IsEmbedded)
			{
				return content;
			}

			Window window = record.Window;
			if (IsApplicationModal(mode))
			{
				DialogManager.EnterApplicationModal();
				try
				{
					window.ShowDialog();
				}
				finally
				{
					DialogManager.LeaveApplicationModal();
				}
			}
			else
			{
				if (IsOwnerModal(mode) && window.Owner == this)
				{
					BeginOwnerModal(mode);
					content.AddCloseAction(() => EndOwnerModal(mode));
				}
				// A progress is closed by the work its caller goes on with, so it is not waited for.
				if (IsOwnerModal(mode) && !(content is ProgressDialogContent))
				{
					window.ShowDialog();
				}
				else
				{
					window.Show();
				}
			}
			return content;
		}

		/// <summary>
		/// Lets the user choose a folder; false when cancelled.
		/// </summary>
		public bool BrowseFolderDialog(out string selectedFolder, string initialDirectory)
		{
			using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
			{
				if (!string.IsNullOrEmpty(initialDirectory))
				{
					dialog.SelectedPath = initialDirectory;
				}
				bool chosen = dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
				selectedFolder = chosen ? dialog.SelectedPath : null;
				return chosen;
			}
		}

		private IDialogContent FindDialog(Type type)
		{
			DialogRecord record = m_Dialogs.FirstOrDefault(r => !r.Content.IsClosed && type.IsInstanceOfType(r.Content));
			return record == null ? null : record.Content;
		}

		private static T CreateContent<T>() where T : class, IDialogContent
		{
			IDialogContentResolver resolver = ServiceLocator.Get<IDialogContentResolver>();
			T content = resolver == null ? null : resolver.CreateDialogContentInstance<T>();
			return content ?? (T)Activator.CreateInstance(typeof(T));
		}

		/// <summary>
		/// A window can own a dialog once it has been shown and while it is open.
		/// </summary>
		private bool CanOwn
		{
			get { return !IsClosingOrClosed && IsVisible && new WindowInteropHelper(this).Handle != IntPtr.Zero; }
		}

		private EmbeddedDialog FindEmbeddedDialogHost()
		{
			return Template == null ? null : Template.FindName("PART_EmbeddedDialog", this) as EmbeddedDialog;
		}

		private static bool IsApplicationModal(PDialogModalMode mode)
		{
			return mode == PDialogModalMode.Application || mode == PDialogModalMode.System || mode == PDialogModalMode.ModalSystem;
		}

		private static bool IsOwnerModal(PDialogModalMode mode)
		{
			switch (mode)
			{
				case PDialogModalMode.Owner:
				case PDialogModalMode.Modal:
				case PDialogModalMode.ModalChild:
				case PDialogModalMode.ModalUser:
				case PDialogModalMode.ModalNoScroll:
				case PDialogModalMode.ModalBlurParent:
				case PDialogModalMode.DimmedBackground:
				case PDialogModalMode.DialogDisplayContent:
					return true;
				default:
					return false;
			}
		}

		private void BeginOwnerModal(PDialogModalMode mode)
		{
			m_OwnerModalCount++;
			IsEnabled = false;
			UIElement client = Content as UIElement;
			if (client == null)
			{
				return;
			}
			if (mode == PDialogModalMode.ModalBlurParent)
			{
				client.Effect = new BlurEffect { Radius = 4 };
			}
			else if (mode == PDialogModalMode.DimmedBackground && m_DimAdorner == null)
			{
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(client);
				if (layer != null)
				{
					m_DimAdorner = new TintAdorner(client);
					layer.Add(m_DimAdorner);
				}
			}
		}

		private void EndOwnerModal(PDialogModalMode mode)
		{
			m_OwnerModalCount = Math.Max(0, m_OwnerModalCount - 1);
			UIElement client = Content as UIElement;
			if (mode == PDialogModalMode.ModalBlurParent && client != null)
			{
				client.Effect = null;
			}
			if (m_OwnerModalCount > 0)
			{
				return;
			}
			IsEnabled = true;
			if (m_DimAdorner != null)
			{
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(m_DimAdorner.AdornedElement);
				if (layer != null)
				{
					layer.Remove(m_DimAdorner);
				}
				m_DimAdorner = null;
			}
		}

		#endregion Dialogs

		#region Interop

		private const uint FLASHW_STOP = 0;
		private const uint FLASHW_ALL = 3;
		private const uint FLASHW_TIMERNOFG = 12;

		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		#endregion Interop
	}
}
