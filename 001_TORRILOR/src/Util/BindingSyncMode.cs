namespace TORRILOR.Util
{
  /// <summary>
  /// Enumeration used to specify the binding mode in the Binding attribute property.
  /// </summary>
  public enum BindingSyncMode
  {
    /// <summary>Synchronized UI event dispatch</summary>
      Sync,
    /// <summary>Asynchronized UI event dispatch</summary>
    Async,
    /// <summary>No dispatch mode chosen</summary>
    None
  }
}
