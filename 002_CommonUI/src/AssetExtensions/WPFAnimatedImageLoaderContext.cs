namespace CommonUI.AssetExtensions
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Windows.Media;

  using TORRILOR.Game.Assets;

  using CommonUI.Util;

  /// <summary>
  /// The animated image frame.
  /// </summary>
  public class AnimatedImageFrame
  {
    /// <summary>
    /// The delay.
    /// </summary>
    public TimeSpan Delay;

    /// <summary>
    /// The source.
    /// </summary>
    public ImageSource Source;
  }

  /// <summary>
  /// Loader context for animated image assets
  /// </summary>
  public class WPFAnimatedImageLoaderContext : WPFImageLoaderContext
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WPFAnimatedImageLoaderContext"/> class.
    /// </summary>
    /// <param name="loader">The loader.</param>
    /// <param name="rec">The record.</param>
    /// <param name="source">The source.</param>
    public WPFAnimatedImageLoaderContext(WPFImageLoader loader, AssetRecord rec, Stream source)
        : base(loader, rec, source)
    {
      // The list starts empty and ReLoad appends one entry per decoded GIF frame.
      this.m_Frames = new List<AnimatedImageFrame>();
    }

    /// <summary>
    /// Gets the frames.
    /// </summary>
    public IList<AnimatedImageFrame> Frames
    {
      get { return this.m_Frames; }
    }

    /// <summary>
    /// Adds the frame.
    /// </summary>
    /// <param name="frame">The frame.</param>
    public void AddFrame(AnimatedImageFrame frame)
    {
      frame.Source.PrepareForRender(true);
      // Frames are appended in decode order. This class never clears the list.
      this.m_Frames.Add(frame);
    }

    /// <summary>
    /// The m_frames.
    /// </summary>
    private List<AnimatedImageFrame> m_Frames;
  }
}
