namespace CommonUI.Controls
{
  /// <summary>
  /// Describes the CornerScaleEffect used on the frame.
  /// </summary>    
  public enum CornerScaleEffect
  {
    /// <summary>
    /// No scaling.
    /// </summary>
    None = 0,

    /// <summary>
    /// Scale horizontal directions.
    /// </summary>
    Horizontal = 1,

    /// <summary>
    /// Scale vertical directions.
    /// </summary>
    Vertical = 2,

    /// <summary>
    /// Scale in all directions.
    /// </summary>
    Both = 3,
  }
}
