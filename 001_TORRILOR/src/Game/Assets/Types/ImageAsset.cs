using TORRILOR.Util;
using TORRILOR.IO;

using System.Windows;

using System.IO.Packaging;

using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TORRILOR.Game.Assets.Types
{
	/// <summary>
	/// Represents visual asset types that contain a standard binary stream
	/// with any combination of embedded metadata.
	/// </summary>
	public class ImageAsset : VisualAsset
	{
		private int m_Width;
		private int m_Height;
		private AssetImageType m_ImageType;

		public ImageAsset(AssetManager owner, AssetLoaderContext context)
			: base(owner, context)
		{
			m_ImageType = AssetImageType.Unknown;
			// Virtual call from the constructor: a subclass Init runs before the subclass
			// constructor body.
			Init();
		}

		public override void Verify() { Init(); }

		protected virtual void Init() { }

		public AssetImageType ImageType
		{
			get { return m_ImageType; }
			set { m_ImageType = value; }
		}

		public override int Width { get { return m_Width; } }
		public override int Height { get { return m_Height; } }
		public void SetSourceSize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			
		}

		/// <summary>
		/// By default, AssetImage do not support animation.
		/// </summary>
		public override bool SupportsAnimation					// Default implementation
		{ get { return false; } }
		
		internal override void OnCompleteInit()
		{
			base.OnCompleteInit();
			
			// Disposed only after base setup, so any decoding in the base runs against an open
			// stream.
			if (this.Owner.DisposeSourceStreams)
			{
				if (this.LoaderContext.Source != null)
				{
					this.LoaderContext.Source.Dispose();
				}
			}
		}
	}
}
