using System;
using System.Windows;
using System.Windows.Media;
using TORRILOR.Game.Assets;

namespace CommonUI.Controls
{
	/// <summary>
	/// Contract for an animated image player; it is disposable, so its owner has to dispose it once
	/// it is no longer shown.
	/// </summary>
	public interface IAnimatedImagePlayer : IDisposable
	{
		/// <summary>
		/// Gets a Brush that holds the first frame of an animated image as the tile. Will never be null.
		/// </summary>
		Brush Brush { get; }

		/// <summary>
		/// The frame being shown at the moment, which can differ from the first frame held in
		/// Brush.
		/// </summary>
		ImageSource CurrentFrame { get; }

		/// <summary>
		/// Gets whether or not the ImageAnimator is currently playing
		/// </summary>
		bool IsPlaying { get; }

		/// <summary>
		/// Begins playing the images.  Must be called from the UI thread.
		/// </summary>
		void Play();

		/// <summary>
		/// Stops the animator and sets IsPlaying to false.
		/// </summary>
		void Stop();

		/// <summary>
		/// Specify whether or not to use the rendering pass to draw.
		/// Rendering pass is more efficient when available.
		/// </summary>
		bool HasCustomRender { get; }

        /// <summary>
        /// Lets a caller check whether this player can take the new asset before calling
        /// ChangeSource.
        /// </summary>
        bool CanChangeSource(Asset newSource);

		void ChangeSource(Asset newSource);

		/// <summary>
		/// Draws the current frame into rect; meant for players whose HasCustomRender is true.
		/// </summary>
		void Render(DrawingContext drawingContext, Rect rect);
    }
}
