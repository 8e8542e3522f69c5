namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Represents the method that will handle the FreeTextEntryConversion event.
    /// </summary>
    public delegate void FreeTextEntryConversionEventHandler(object sender, FreeTextEntryConversionEventArgs e);
}
