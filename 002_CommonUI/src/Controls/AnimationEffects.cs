namespace CommonUI.Controls
{
  using System;

  /// <summary>
  /// Describes the type of animation used by the frame.
  /// </summary>
  [Flags]
  public enum AnimationEffects
  {
    /// <summary>
    /// No Animation.
    /// </summary>
    None = 0,    
    
    /// <summary>
    /// Fade in (0% to 100%).
    /// </summary>
    FadeIn = 1,    
  }
}
