/*
 * Lists the keys held in the skin image cache and previews the brush for whichever key is
 * selected. The key list is copied once, when the window initializes, so images cached later do
 * not appear until the window is reopened. Each change of SelectedAssetKey fetches that key's
 * brush from the cache and paints it onto the display rectangle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using CommonUI.Controls;

namespace CommonUI.Debug
{
  public partial class DebugImageCacheWindow : Window
  {
    public static readonly DependencyProperty  AssetKeysProperty = DependencyProperty.Register("AssetKeys", typeof(ObservableCollection<string>), typeof(DebugImageCacheWindow));
    /// <summary>
    /// Defaults to an empty string, and the callback runs only when the value actually changes, so
    /// selecting the same key again does not fetch it again.
    /// </summary>
    public static readonly DependencyProperty SelectedAssetKeyProperty = DependencyProperty.Register("SelectedAssetKey", typeof(string), typeof(DebugImageCacheWindow), new FrameworkPropertyMetadata(string.Empty, OnSelectedAssetKeyChanged));

    public DebugImageCacheWindow()
    {
      InitializeComponent();
    }

    public ObservableCollection<string> AssetKeys
    {
        get { return (ObservableCollection<string>)GetValue(AssetKeysProperty); }
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      this.SetValue(AssetKeysProperty, new ObservableCollection<string>( CommonUI.Controls.SkinImageLoader.Cache.Keys));
    }

    private static void OnSelectedAssetKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((DebugImageCacheWindow)d).ChangeSelectedAsset((string)e.NewValue);
    }

    private void ChangeSelectedAsset(string assetKey)
    {
      ImageBrush b = CommonUI.Controls.SkinImageLoader.Cache.Get(assetKey);
      this.rectDisplay.Fill = b;
    }
  }
}
