namespace CommonUI.Adorners
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Media;

  /// <summary>
  /// A simple floating panel adorner.
  /// </summary>
  public class FloatingPanelAdorner : Adorner
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FloatingPanelAdorner"/> class.
    /// </summary>
    /// <param name="adornedElement">The adorned element.</param>
    public FloatingPanelAdorner(UIElement adornedElement)
      : base(adornedElement)
    {
      // The VisualCollection is parented to this adorner, so the grid added below becomes its
      // visual child. GetVisualChild and VisualChildrenCount expose that child to WPF.
      this.visualChildren = new VisualCollection(this);

      // The grid is centred, so children added later sit in the middle of the adorned element's
      // area rather than at its top-left.
      this.panel = new Grid();
      this.panel.HorizontalAlignment = HorizontalAlignment.Center;
      this.panel.VerticalAlignment = VerticalAlignment.Center;
      this.visualChildren.Add(this.panel);
    }
    #endregion // Constructors

    #region Public Properties

    /// <summary>
    /// Gets the panel
    /// </summary>
    public Panel Panel
    {
      get { return this.panel; }
    }

    #endregion // Public Properties

    #region Public Methods

    /// <summary>
    /// Adds the child.
    /// </summary>
    /// <param name="child">The child to add.</param>
    public void Add(UIElement child)
    {
      // Children go into the grid, not into the visual collection, which only ever holds the grid.
      this.panel.Children.Add(child);
    }

    /// <summary>
    /// Removes the child.
    /// </summary>
    /// <param name="child">The child to remove.</param>
    public void Remove(UIElement child)
    {
      this.panel.Children.Remove(child);
    }

    #endregion // Public Methods

    #region Overrides

    /// <summary>
    /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
    /// </summary>
    /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
    /// <returns>
    /// The actual size that is used after the element is arranged in layout.
    /// </returns>
    protected override Size ArrangeOverride(Size finalSize)
    {
      // The grid gets the whole final rect, and its centre alignment then places it within that
      // rect.
      this.panel.Arrange(new Rect(finalSize));
      return finalSize;
    }

    /// <summary>
    /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Media.Visual"/> child at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the child in the collection.</param>
    /// <returns>
    /// The class-specific <see cref="T:System.Windows.Media.Visual"/> child in the collection at the specified index.
    /// </returns>
    protected override Visual GetVisualChild(int index)
    {
      // Only index 0 is valid, because the constructor adds exactly one visual.
      return this.visualChildren[index];
    }

    /// <summary>
    /// Gets the number of visual child elements within this element.
    /// </summary>
    protected override int VisualChildrenCount
    {
      get { return this.visualChildren.Count; }
    }

    #endregion // Overrides

    #region Private Members

    /// <summary>
    /// The container to add child objects to.
    /// </summary>
    private Grid panel;

    /// <summary>
    /// The collection of the child visuals.
    /// </summary>
    private VisualCollection visualChildren;

    #endregion
  }
}
