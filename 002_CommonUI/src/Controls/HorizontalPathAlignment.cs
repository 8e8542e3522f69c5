namespace CommonUI.Controls
{
  /// <summary>
  /// The horizontal path alignment.
  /// </summary>
  public enum HorizontalPathAlignment
  {
    /// <summary>
    /// The center.
    /// </summary>
    Center,

    /// <summary>
    /// The left.
    /// </summary>
    Left,

    /// <summary>
    /// The right.
    /// </summary>
    Right,
  }
}
