/*
 * Draws a SkinImage's bitmap directly at a position aligned to device pixels, but only when four
 * conditions hold: pixel snapping is on, graphics quality is High or better, the brush is an
 * ImageBrush over a BitmapSource, and the window has no scaling. GetHiResBitmapSource checks these
 * conditions and returns null when any of them fails; MeasureSize and Render then report null or
 * false, so the caller falls back to its own sizing and drawing. Render stores the rounded offset
 * it used. The LayoutUpdated handler recomputes that offset after each layout pass and invalidates
 * the image when it has moved, which leads to another Render.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using CommonUI.Util;

using TORRILOR.Game.Assets;
using TORRILOR.Util;

using System.Windows.Threading;
using TORRILOR;

namespace CommonUI.Controls
{
    public class SkinImageHiResHelper
    {
        private readonly SkinImage _skinImage;

        /// <summary>
        /// Offset used by the last Render; zero until the first Render.
        /// </summary>
        private Point _renderPixelOffset;

        public SkinImageHiResHelper(SkinImage skinImage)
        {
            if (null == skinImage)
            {
                throw new ArgumentNullException("skinImage");
            }

            _skinImage = skinImage;
            _skinImage.LayoutUpdated += SkinImage_LayoutUpdated;
        }

        /// <summary>
        /// Converts the bitmap's pixel size to device-independent units; for example, 200 by 100
        /// pixels with an identity device transform gives 200 by 100. Returns null when there is no
        /// hi-res bitmap or the image is not connected to a presentation source.
        /// </summary>
        public Size? MeasureSize()
        {
            BitmapSource hiResImage = GetHiResBitmapSource();
            if (hiResImage != null)
            {
                PresentationSource source = PresentationSource.FromVisual(_skinImage);
                if (source != null)
                {
                    Matrix devicetoDip = source.CompositionTarget.TransformFromDevice;
                    Vector pixelSize = new Vector(hiResImage.PixelWidth, hiResImage.PixelHeight);

                    Vector desiredSize = devicetoDip.Transform(pixelSize);
                    return new Size(desiredSize.X, desiredSize.Y);
                }
            }

            return null;
        }

        /// <summary>
        /// Get a hi-res if possible,
        /// otherwise, return null.
        /// </summary>
        /// <returns></returns>
        public BitmapSource GetHiResBitmapSource()
        {
            if (!_skinImage.SnapBitmapPixels)
            {
                return null;
            }

            // Any quality below High turns this path off.
            if (TORRILOR.TORRILORApplication.Current.GraphicsQuality < TORRILOR.GraphicsQuality.High)
            {
                return null;
            }

            var brush = _skinImage.Brush;

            if (brush != null &&
                brush is ImageBrush &&
                ((ImageBrush)brush).ImageSource is BitmapSource)
            {
                // Check if window exists and is scaled, if not we want the hi-res image
                // Window may not exist for some MessageBox types
                Window window = VisualTreeSearch.FindByParentType(_skinImage, typeof(Window)) as Window;
                if (window != null)
                {
                    PresentationSource ps = PresentationSource.FromVisual(window);
                    if (ps != null && ps.CompositionTarget != null)
                    {
                        Matrix deviceMatrix = ps.CompositionTarget.TransformToDevice;
                        // Diagonal scale factors of exactly 1.0 mean one device pixel per
                        // device-independent unit; any scaling leaves the result null.
                        if (deviceMatrix.M11 == 1.0d && deviceMatrix.M22 == 1.0d)
                        {
                            return (BitmapSource)((ImageBrush)_skinImage.Brush).ImageSource;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true after drawing the bitmap itself, and false when the caller must do the
        /// drawing.
        /// </summary>
        public bool Render(DrawingContext drawingContext)
        {
            BitmapSource hiResImage = GetHiResBitmapSource();
            if (hiResImage != null)
            {
                _renderPixelOffset = GetPixelOffset();

                // With AutoSize the image fills its render size; otherwise it uses the content
                // size.
                Size renderSize = _skinImage.AutoSize ? _skinImage.RenderSize : _skinImage.ContentSize;
                drawingContext.DrawImage(hiResImage, new Rect(_renderPixelOffset, renderSize));

                return true;
            }

            return false;
        }

        private void SkinImage_LayoutUpdated(object sender, EventArgs e)
        {
            BitmapSource hiResImage = GetHiResBitmapSource();
            if (null == hiResImage)
            {
                return;
            }

            // Zero-sized images are skipped, since they have nothing to align.
            if (_skinImage.ActualHeight == 0 || _skinImage.ActualWidth == 0)
            {
                return;
            }

            // If the render offsets have changed then redraw, otherwise ignore
            Point renderPixelOffset = GetPixelOffset();
            // Only a changed offset invalidates the visual, so layout passes that leave the image
            // in place cause no extra render.
            if (!this.AreClose(renderPixelOffset, _renderPixelOffset))
            {
                _skinImage.InvalidateVisual();
            }
        }

        private bool AreClose(Point point1, Point point2)
        {
            return AreClose(point1.X, point2.X) && AreClose(point1.Y, point2.Y);
        }

        /// <summary>
        /// Exact equality is checked first so that two equal infinities, whose difference is NaN,
        /// still count as close. Otherwise the difference must lie strictly between -0.00000153 and
        /// 0.00000153.
        /// </summary>
        private bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }

            double delta = value1 - value2;
            return delta < 0.00000153d && delta > -0.00000153d;
        }

        /// <summary>
        /// Returns the offset, in the image's own coordinates, that moves its origin onto a whole
        /// device pixel. The origin is mapped to the root visual, passed through the root's own
        /// transform, converted to device pixels and rounded, then mapped back the same way. For
        /// example, at scale 1 an origin at x 10.4 rounds to 10, which gives an offset of -0.4.
        /// Without a presentation source the result is (0, 0).
        /// </summary>
        private Point GetPixelOffset()
        {
            Point point = new Point();

            PresentationSource source = PresentationSource.FromVisual(_skinImage);
            if (source != null)
            {
                //TransformToAncestor does not account for rendertransform when travering up the tree
                Visual container = source.RootVisual;
                point = _skinImage.TransformToAncestor(container).Transform(point);
                bool success;
                point = TryApplyVisualTransform(point, container, false, true, out success);

                point = source.CompositionTarget.TransformToDevice.Transform(point);
                point.X = Math.Round(point.X);
                point.Y = Math.Round(point.Y);
                point = source.CompositionTarget.TransformFromDevice.Transform(point);

                // The success flag is not read here. With throwOnError true, a root transform that
                // has no inverse makes Matrix.Invert throw rather than report failure.
                point = TryApplyVisualTransform(point, container, true, true, out success);
                point = container.TransformToDescendant(_skinImage).Transform(point);
            }

            return point;
        }

        /// <summary>
        /// With inverse false the visual's matrix is applied as is; with inverse true it is
        /// inverted first. Only when throwOnError is false does a non-invertible matrix return (0,
        /// 0) with success false. A null visual leaves the point unchanged.
        /// </summary>
        private Point TryApplyVisualTransform(Point point, Visual v, bool inverse, bool throwOnError, out bool success)
        {
            success = true;
            if (v != null)
            {
                Matrix visualTransform = GetVisualTransform(v);
                if (inverse)
                {
                    if (!throwOnError && !visualTransform.HasInverse)
                    {
                        success = false;
                        return new Point(0, 0);
                    }

                    visualTransform.Invert();
                }
                point = visualTransform.Transform(point);
            }
            return point;
        }

        /// <summary>
        /// Combines the visual's Transform, if it has one, with its offset, which is applied
        /// afterwards as a translation; a null visual gives the identity.
        /// </summary>
        private Matrix GetVisualTransform(Visual v)
        {
            if (v != null)
            {
                Matrix m = Matrix.Identity;

                Transform transform = VisualTreeHelper.GetTransform(v);
                if (transform != null)
                {
                    Matrix cm = transform.Value;
                    m = Matrix.Multiply(m, cm);
                }

                Vector offset = VisualTreeHelper.GetOffset(v);
                m.Translate(offset.X, offset.Y);

                return m;
            }

            return Matrix.Identity;
        }
    }
}
