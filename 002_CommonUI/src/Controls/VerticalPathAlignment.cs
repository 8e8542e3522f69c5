namespace CommonUI.Controls
{
	/// <summary>
	/// Indicates the type of alignment to use for a path.
	/// </summary>
	public enum VerticalPathAlignment
	{
		/// <summary>
		/// Indicates that the path should be centered.
		/// </summary>
		Center,
		/// <summary>
		/// Indicates that the path should be aligned to the top.
		/// </summary>
		Top,
		/// <summary>
		/// Indicates that the path should be aligned to the bottom.
		/// </summary>
		Bottom
	}
}
