namespace CommonUI.Controls
{
  /// <summary>
  /// Describes the type of animation.
  /// </summary>
  public enum DefaultAnimation
  {
    /// <summary>
    /// No Animation.
    /// </summary>
    None = 0,

    /// <summary>
    /// Fade in (0% to 100%) and out (100% to 0%).
    /// </summary>
    Fade = 1,

    /// <summary>
    /// Roll in (100% to 0%) and out (0% to 100%).
    /// </summary>
    RollDown = 2,

    /// <summary>
    /// Roll in (-100% to 0%) and out (0% to -100%).
    /// </summary>
    RollUp = 3,

    /// <summary>
    /// Custom animation.
    /// </summary>
    Custom = 4,
  }
}
