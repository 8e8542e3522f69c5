namespace CommonUI.Adorners
{
  using System.Windows;
  using System.Windows.Media;

  using System.Windows.Documents;

  /// <summary>
  /// A simple tint adorner.
  /// </summary>
  public class TintAdorner : Adorner
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TintAdorner"/> class. 
    /// Default constructor.
    /// </summary>
    /// <param name="adornedElement">The adorned element.</param>
    public TintAdorner(UIElement adornedElement)
      : this(adornedElement, Color.FromArgb(100, 50, 50, 50))
    {      
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TintAdorner"/> class.
    /// </summary>
    /// <param name="adornedElement">The adorned element.</param>
    /// <param name="color">The color to tint.</param>
    public TintAdorner(UIElement adornedElement, Color color)
      : base(adornedElement)
    {
      // The colour is only stored here. OnRender reads it each time it draws, so a change shows on
      // the next render pass.
      this.m_TintColor = color;
    }
    #endregion // Constructors

    #region Public Properties

    /// <summary>
    /// Gets or sets the tint color.
    /// </summary>
    public Color TintColor
    {
      get
      {
        return this.m_TintColor;
      }

      set
      {
        this.m_TintColor = value;
      }
    }

    #endregion // Public Properties

    #region Overrides

    /// <summary>
    /// Implement this method to supply drawing instructions for the adorner.
    /// </summary>
    /// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
    protected override void OnRender(DrawingContext drawingContext)
    {      
      // A new brush is built on every render from the current colour. The default tint has alpha
      // 100 of 255, so it is about 39% opaque.
      SolidColorBrush color = new SolidColorBrush(this.m_TintColor);
      // The tint covers the adorner's DesiredSize, starting at its own top-left.
      Rect size = new Rect(this.DesiredSize);      
      drawingContext.DrawRectangle(color, null, size);
    }
    #endregion // Overrides

    /// <summary>
    /// The m_tint color.
    /// </summary>
    private Color m_TintColor;

  }
}
