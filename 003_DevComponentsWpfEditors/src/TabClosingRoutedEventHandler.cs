namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Represents the method that handles the TabClosingRouted event.
    /// </summary>
    public delegate void TabClosingRoutedEventHandler(object sender, TabClosingRoutedEventArgs e);
}
