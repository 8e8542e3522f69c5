/*
 * Routes ten window-layout commands to handlers that open layout dialogs or act on windows through
 * the shared WindowLayoutService. The two dialog commands go through the dialog service of the
 * BaseWindow held in Window. The three sizing commands take their target windows from the command
 * parameter: one window, the window enclosing an element, or every game window. The other handlers
 * either pass the command to the service or act on a single window. Nothing runs until Register
 * has put the bindings into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.View;
using CommonUI.Windows;
using CommonUI.Layouts;
using CommonUI.Service;
using System.Windows;
using PokerClient.UI;
using System.Windows.Input;
using TORRILOR.Service;
using TORRILOR.Skinning;
using PokerClient.UI.Dialogs.Content;
using System.Windows.Interop;
using CommonUI.Util;
using TORRILOR.Util;

namespace PokerClient.UI.CommandHandlers
{
    public class WindowLayoutCommandHandlers
    {
        public WindowLayoutCommandHandlers(BaseWindow window)
        {
            Window = window;
        }

        /// <summary>
        /// Each handler reads this when it runs, so a new value changes which window's dialog
        /// service the save and manage dialogs use.
        /// </summary>
        public BaseWindow Window
        {
            get;
            set;
        }

        private WindowLayoutService WindowLayoutService
        {
            get
            {
                // Fetched again on every access, because this class keeps no cached reference.
                return BaseTORRILORService<WindowLayoutService>.FromService;
            }
        }

        /// <summary>
        /// Adds one binding per command, without CanExecute handlers. Nothing stops a second call
        /// from adding the same ten bindings again.
        /// </summary>
        public void Register(IList<CommandBinding> bindings)
        {
            bindings.Add(new CommandBinding(PokerApplicationCommands.SaveWindowLayout, ExecuteSaveWindowLayout));
            bindings.Add(new CommandBinding(PokerApplicationCommands.ManageWindowLayouts, ExecuteManageWindowLayouts));
            bindings.Add(new CommandBinding(PokerApplicationCommands.ChangeWindow, ExecuteChangeWindow));
            bindings.Add(new CommandBinding(PokerApplicationCommands.ChangeWindowLayout, ExecuteChangeWindowLayout));
            bindings.Add(new CommandBinding(PokerApplicationCommands.AllWindowsToMinSize, ExecuteAllWindowsToMinSize));
            bindings.Add(new CommandBinding(PokerApplicationCommands.AllWindowsToDefaultSize, ExecuteAllWindowsToDefaultSize));
            bindings.Add(new CommandBinding(PokerApplicationCommands.AllWindowsToMaximumSize, ExecuteAllWindowsToMaximumSize));
            bindings.Add(new CommandBinding(PokerApplicationCommands.CloseAllGames, ExecuteCloseAllGames));
            bindings.Add(new CommandBinding(PokerApplicationCommands.RestoreAllGames, ExecuteRestoreAllGames));
            bindings.Add(new CommandBinding(PokerApplicationCommands.MinimizeAllGames, ExecuteMinimizeAllGames));
        }

        void ExecuteSaveWindowLayout(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            // A null Window makes the command do nothing, since the dialog service can only be
            // reached through the window.
            if (Window == null)
            {
                return;
            }
            IDialogServices dlgServices = Window.GetService<IDialogServices>();
            SaveWindowLayoutContent content = new SaveWindowLayoutContent();
            dlgServices.ShowDialog(content, PDialogModalMode.System);
        }

        void ExecuteManageWindowLayouts(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null)
            {
                return;
            }
            IDialogServices dlgServices = Window.GetService<IDialogServices>();
            WindowLayoutContent content = new WindowLayoutContent();
            dlgServices.ShowDialog(content, PDialogModalMode.System);
        }

        void ExecuteAllWindowsToMinSize(object sender, ExecutedRoutedEventArgs e)
        {
            // With no usable parameter, this resolves to every game window, so a menu command with
            // no parameter resizes them all.
            BaseWindow[] windows = GetBaseWindows(e);
            WindowLayoutService.WindowsToMinSize(windows);
        }

        void ExecuteAllWindowsToDefaultSize(object sender, ExecutedRoutedEventArgs e)
        {
            BaseWindow[] windows = GetBaseWindows(e);
            // The skin's console-design flag is passed so the service can pick which default size
            // to apply.
            WindowLayoutService.WindowsToDefaultSize(windows, Skin.Current.UseGameConsoleDesign);
            // Resizes the main window in place, keeping its current Left and Top and using
            // MinWidth and MinHeight as the new size. Math.Max clamps negative minimums to 0
            // before the casts and scaling.
            Win32.SetWindowPos(new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle, IntPtr.Zero, Win32.SCALEX((int)System.Windows.Application.Current.MainWindow.Left), Win32.SCALEY((int)System.Windows.Application.Current.MainWindow.Top), Win32.SCALEX((int)Math.Max(0, System.Windows.Application.Current.MainWindow.MinWidth)), Win32.SCALEY((int)Math.Max(0, System.Windows.Application.Current.MainWindow.MinHeight)), 532u);
        }

        void ExecuteAllWindowsToMaximumSize(object sender, ExecutedRoutedEventArgs e)
        {
            BaseWindow[] windows = GetBaseWindows(e);       
            WindowLayoutService.WindowsToMaximumSize(windows);
        }

        BaseWindow[] GetBaseWindows(ExecutedRoutedEventArgs e)
        {
            // The BaseWindow test comes first, so a window passed directly is used as it is.
            BaseWindow baseWindow = e.Parameter as BaseWindow;
            if (baseWindow != null)
            {
                return new BaseWindow[] { baseWindow };
            }
            DependencyObject depObj = e.Parameter as DependencyObject;
            if (depObj != null)
            {
                // Any other element is mapped to the nearest enclosing BaseWindow found by
                // VisualTreeSearch, giving a one-element array.
                return new BaseWindow[] { (BaseWindow)VisualTreeSearch.FindByParentType(depObj, typeof(BaseWindow)) };
            }
            return WindowLayoutService.FindAllWindowsByType(WindowType.GameWindow);
        }

        void ExecuteCloseAllGames(object sender, ExecutedRoutedEventArgs e)
        {
            WindowLayoutService.CloseAllWindows(WindowType.GameWindow);
        }

        void ExecuteRestoreAllGames(object sender, ExecutedRoutedEventArgs e)
        {
            WindowLayoutService.RestoreAllWindows(WindowType.GameWindow);
        }

        void ExecuteMinimizeAllGames(object sender, ExecutedRoutedEventArgs e)
        {
            WindowLayoutService.MinimizeAllWindows(WindowType.GameWindow);
        }

        void ExecuteChangeWindowLayout(object sender, ExecutedRoutedEventArgs e)
        {
            var name = e.Parameter as String;
            // A null parameter, a parameter that is not a string, or an empty name all leave the
            // current layout unchanged.
            if (String.IsNullOrEmpty(name))
            {
                return;
            }
            WindowLayoutService service = WindowLayoutService;
            Layout l = service.FindLayout(name);
            service.ChangeLayout(l, true);
        }

        void ExecuteChangeWindow(object sender, ExecutedRoutedEventArgs e)
        {
            BaseWindow window = e.Parameter as BaseWindow;
            DebugUtil.AssertNotNull(window);
            if (window == null)
            {
                return;
            }
            // Turning Topmost on and then straight off raises the window above the others without
            // leaving it pinned on top. The window then takes focus.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }
    }
}
