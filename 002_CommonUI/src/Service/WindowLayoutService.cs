using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

using CommonUI.Layouts;
using CommonUI.Windows;
using TORRILOR.IO;
using TORRILOR.Service;
using TORRILOR.Util;

namespace CommonUI.Service
{
    /// <summary>
    /// Keeps the open windows and places them by the current layout: the built-in layouts (four
    /// corners, cascade, tile, relative to the parent, persistent) and the custom layouts the user
    /// saves, which are stored across runs.
    /// </summary>
    public class WindowLayoutService : BaseTORRILORService<WindowLayoutService>
    {
        /// <summary>The storage key of the saved custom layouts.</summary>
        public const string STORAGE_KEY = "WINDOWLAYOUTS";

        private readonly List<BaseWindow> m_ActiveWindows = new List<BaseWindow>();
        private readonly List<Layout> m_Layouts = new List<Layout>();
        private readonly Layout m_PersistentLayout = new PersistentLayout();
        private Layout m_CurrentLayout;

        /// <summary>
        /// Creates the service with the built-in layouts; the saved ones are read on Initialize.
        /// </summary>
        public WindowLayoutService()
            : base(true)
        {
            m_Layouts.Add(new FourCornerLayout());
            m_Layouts.Add(new CascadeLayout());
            m_Layouts.Add(new TileLayout());
            m_Layouts.Add(new RelativeToParentLayout());
            m_Layouts.Add(m_PersistentLayout);
            m_CurrentLayout = m_PersistentLayout;
        }

        /// <summary>True to open and tile windows at their minimum size.</summary>
        public bool OpenWindowsMinSize { get; set; }

        /// <summary>The open windows, in the order they opened.</summary>
        public List<BaseWindow> ActiveWindows
        {
            get { return new List<BaseWindow>(m_ActiveWindows); }
        }

        /// <summary>All layouts, built-in and custom.</summary>
        public IEnumerable<Layout> SavedLayouts
        {
            get { return m_Layouts.ToArray(); }
        }

        /// <summary>True when the user has saved a layout.</summary>
        public bool ContainsCustomLayout
        {
            get { return m_Layouts.Any(l => l is CustomLayout); }
        }

        /// <summary>The layout new windows are placed by.</summary>
        public Layout CurrentLayout
        {
            get { return m_CurrentLayout; }
        }

        /// <summary>
        /// Reads the saved custom layouts.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            foreach (CustomLayout layout in LoadCustomLayouts())
            {
                m_Layouts.RemoveAll(l => StringUtil.MatchText(l.Name, layout.Name));
                m_Layouts.Add(layout);
            }
        }

        #region Windows

        /// <summary>
        /// Adds an opened window: a window with a layout slot takes its place from the current
        /// layout (a layout that re-lays all windows on each addition does so).
        /// </summary>
        public void AddWindow(BaseWindow window)
        {
            if (window == null || m_ActiveWindows.Contains(window))
            {
                return;
            }
            m_ActiveWindows.Add(window);
            if (HasSlot(window))
            {
                if (m_CurrentLayout.ApplyOnWindowAdd)
                {
                    m_CurrentLayout.Apply(LaidOutWindows());
                }
                else
                {
                    // A window seen before goes back to its place; a new one gets a slot.
                    bool known = m_CurrentLayout.GetLayoutRecord(window.WindowLayoutIdentifier) != null;
                    m_CurrentLayout.AddWindow(window, known || !m_CurrentLayout.IsPersistent);
                }
            }
        }

        /// <summary>
        /// Removes a closed window and frees its slot.
        /// </summary>
        public void RemoveWindow(BaseWindow window)
        {
            if (window == null || !m_ActiveWindows.Remove(window))
            {
                return;
            }
            if (HasSlot(window))
            {
                m_CurrentLayout.RemoveWindow(window);
            }
        }

        /// <summary>
        /// Records where a window has moved to.
        /// </summary>
        public void NotifyWindowMoved(BaseWindow window)
        {
            if (window != null && HasSlot(window) && m_ActiveWindows.Contains(window))
            {
                m_CurrentLayout.NotifyWindowMoved(window);
            }
        }

        /// <summary>The first open window of the type, or null.</summary>
        public BaseWindow FindFirstWindowByType(WindowType type)
        {
            return m_ActiveWindows.FirstOrDefault(w => w.WindowType == type);
        }

        /// <summary>The open windows of the type.</summary>
        public BaseWindow[] FindAllWindowsByType(WindowType type)
        {
            return m_ActiveWindows.Where(w => w.WindowType == type).ToArray();
        }

        /// <summary>Closes the open windows of the type that allow it.</summary>
        public void CloseAllWindows(WindowType type)
        {
            foreach (BaseWindow window in FindAllWindowsByType(type))
            {
                window.TryClose();
            }
        }

        /// <summary>Restores the minimized windows of the type.</summary>
        public void RestoreAllWindows(WindowType type)
        {
            foreach (BaseWindow window in FindAllWindowsByType(type))
            {
                if (window.WindowState == WindowState.Minimized)
                {
                    window.WindowState = WindowState.Normal;
                }
            }
        }

        /// <summary>Minimizes the windows of the type.</summary>
        public void MinimizeAllWindows(WindowType type)
        {
            foreach (BaseWindow window in FindAllWindowsByType(type))
            {
                window.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>Sizes the windows to their minimum size, in place.</summary>
        public void WindowsToMinSize(BaseWindow[] windows)
        {
            Resize(windows, w => new Size(w.MinWidth, w.MinHeight));
        }

        /// <summary>
        /// Sizes the windows to the size they were designed for (their minimum size in the game
        /// console design, else the size they opened with).
        /// </summary>
        public void WindowsToDefaultSize(BaseWindow[] windows, bool useMinimumSize)
        {
            Resize(windows, w => useMinimumSize || double.IsNaN(w.Width) ? new Size(w.MinWidth, w.MinHeight) : DefaultSize(w));
        }

        /// <summary>Sizes the windows to their maximum size, kept on their screen.</summary>
        public void WindowsToMaximumSize(BaseWindow[] windows)
        {
            Resize(windows, w =>
            {
                System.Drawing.Rectangle area = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)w.Left, (int)w.Top)).WorkingArea;
                return new Size(Math.Min(w.MaxWidth, area.Width), Math.Min(w.MaxHeight, area.Height));
            });
        }

        #endregion Windows

        #region Layouts

        /// <summary>The layout of the name, or null.</summary>
        public Layout FindLayout(string name)
        {
            return m_Layouts.FirstOrDefault(l => StringUtil.MatchText(l.Name, name));
        }

        /// <summary>
        /// Makes the layout the current one; with apply, the open windows are placed by it.
        /// </summary>
        public void ChangeLayout(Layout layout, bool apply)
        {
            if (layout == null)
            {
                return;
            }
            m_CurrentLayout = layout;
            if (apply)
            {
                layout.Apply(LaidOutWindows());
            }
        }

        /// <summary>
        /// Saves where the open windows are as a custom layout of the name (replacing one of the
        /// same name), and stores the custom layouts.
        /// </summary>
        public CustomLayout SaveLayout(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            List<LayoutRecord> records = new List<LayoutRecord>();
            int position = 0;
            foreach (BaseWindow window in LaidOutWindows())
            {
                records.Add(new LayoutRecord(window.WindowLayoutIdentifier, position++,
                    new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.ActualWidth, (int)window.ActualHeight)));
            }
            CustomLayout layout = new CustomLayout(name, records);
            m_Layouts.RemoveAll(l => l is CustomLayout && StringUtil.MatchText(l.Name, name));
            m_Layouts.Add(layout);
            StoreCustomLayouts();
            return layout;
        }

        /// <summary>
        /// Removes the custom layout of the name; the built-in layouts stay.
        /// </summary>
        public void RemoveLayout(string name)
        {
            Layout layout = FindLayout(name);
            if (layout == null || layout.IsSystem)
            {
                return;
            }
            m_Layouts.Remove(layout);
            if (m_CurrentLayout == layout)
            {
                m_CurrentLayout = m_PersistentLayout;
            }
            StoreCustomLayouts();
        }

        #endregion Layouts

        #region Helpers

        private static bool HasSlot(BaseWindow window)
        {
            return !string.IsNullOrEmpty(window.WindowLayoutIdentifier.Id);
        }

        private BaseWindow[] LaidOutWindows()
        {
            return m_ActiveWindows.Where(HasSlot).ToArray();
        }

        private static Size DefaultSize(BaseWindow window)
        {
            return new Size(Math.Max(window.MinWidth, window.Width), Math.Max(window.MinHeight, window.Height));
        }

        private static void Resize(BaseWindow[] windows, System.Func<BaseWindow, Size> size)
        {
            if (windows == null)
            {
                return;
            }
            foreach (BaseWindow window in windows)
            {
                if (window == null || window.IsClosingOrClosed)
                {
                    continue;
                }
                Size target = size(window);
                window.MoveWindow(new Rect(window.Left, window.Top, target.Width, target.Height));
            }
        }

        private List<CustomLayout> LoadCustomLayouts()
        {
            List<CustomLayout> layouts = new List<CustomLayout>();
            try
            {
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(STORAGE_KEY, StorageProviderFactory.StorageType.Persistent))
                using (Stream stream = provider.Open())
                {
                    if (stream == null || stream.Length == 0)
                    {
                        return layouts;
                    }
                    Dictionary<string, List<LayoutRecord>> saved = (Dictionary<string, List<LayoutRecord>>)new BinaryFormatter().Deserialize(stream);
                    foreach (KeyValuePair<string, List<LayoutRecord>> pair in saved)
                    {
                        layouts.Add(new CustomLayout(pair.Key, pair.Value));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Reading the saved window layouts failed");
            }
            return layouts;
        }

        private void StoreCustomLayouts()
        {
            Dictionary<string, List<LayoutRecord>> saved = new Dictionary<string, List<LayoutRecord>>();
            foreach (CustomLayout layout in m_Layouts.OfType<CustomLayout>())
            {
                saved[layout.Name] = layout.Records;
            }
            try
            {
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(STORAGE_KEY, StorageProviderFactory.StorageType.Persistent))
                using (Stream stream = provider.Create())
                {
                    new BinaryFormatter().Serialize(stream, saved);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Storing the window layouts failed");
            }
        }

        #endregion Helpers
    }
}
