using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Assets;
using TORRILOR.Service;
using CommonUI.Controls;

namespace CommonUI.Debug
{
    /// <summary>
    /// The skin asset viewer: the asset IDs of the active table as a tree (split on "/"), and the
    /// selected asset drawn beside it.
    /// </summary>
    public class DebugSkinWindow : Window
    {
        private readonly TreeList m_Assets = new TreeList();
        private readonly SkinImage m_Preview = new SkinImage();
        private readonly TextBlock m_Path = new TextBlock { Margin = new Thickness(4) };

        /// <summary>Creates the window and fills the tree.</summary>
        public DebugSkinWindow()
        {
            Title = "Skin assets";
            Width = 800;
            Height = 600;
            m_Assets.MinWidth = 280;
            m_Assets.DisplayMemberPath = "DisplayName";
            m_Assets.SelectionChanged += OnSelectionChanged;
            DockPanel.SetDock(m_Assets, Dock.Left);
            DockPanel.SetDock(m_Path, Dock.Top);
            DockPanel panel = new DockPanel();
            panel.Children.Add(m_Assets);
            panel.Children.Add(m_Path);
            panel.Children.Add(new ScrollViewer { Content = m_Preview, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto });
            Content = panel;

            AssetManager manager = ServiceLocator.Get<AssetManager>();
            if (manager != null && manager.AssetIDTable != null)
            {
                foreach (AssetRecord record in manager.AssetIDTable)
                {
                    m_Assets.Add(record.AssetID.Replace('\\', '/'), record.AssetID);
                }
            }
            m_Assets.Refresh();
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TreeNode node = m_Assets.SelectedNode;
            TreeListNode data = node != null ? node.Tag as TreeListNode : null;
            string assetId = data != null ? data.UserData as string : null;
            m_Path.Text = assetId ?? string.Empty;
            m_Preview.ImagePath = assetId;
        }
    }
}
