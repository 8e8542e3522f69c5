namespace CommonUI.Controls
{
	/// <summary>
	/// Indicates the state that an image skin can be in.
	/// </summary>
	public enum SkinImageState
	{
		/// <summary>
		/// Indicates that the image is in its normal state.
		/// </summary>
		Ok,
		/// <summary>
		/// Indicates that the image has not been loaded.
		/// </summary>
		UnInitialized,
		/// <summary>
		/// Indicates that the image is currently being loaded.
		/// </summary>
		Loading,
		/// <summary>
		/// Indicates that the image could not be found.
		/// </summary>
		Missing,
		/// <summary>
		/// Indicates that an Exception was thrown while attempting to load the image.
		/// </summary>
		Error
	}
}
