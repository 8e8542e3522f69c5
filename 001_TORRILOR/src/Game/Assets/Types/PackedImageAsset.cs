namespace TORRILOR.Game.Assets.Types {
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Media;
	using TORRILOR.IO;
	using TORRILOR.Util;
	using TORRILOR.Threading;
	using TORRILOR.Game.Assets.Loaders;

	/// <summary>
	/// Metadata asset designed for runtime loading of packed images. 
	/// 
	/// A packed image consist of an image that is packed into a larger one. This 
	/// is normally done as an optimization to reduce the amount of images a 
	/// game can have open at any one time. An asset of type PackedImageAsset
	/// contains the display parameters of the image within the pack source.
	/// </summary>
	public class PackedImageAsset : VisualAsset {		

		int m_X, m_Y, m_Width, m_Height;
		byte m_SR, m_SG, m_SB, m_SA;

		PackingType m_Type;
		string m_PackTarget, m_SourcePath;

		public PackedImageAsset(AssetManager owner, AssetLoaderContext context)
			: base(owner, context) {
			m_X = m_Y = m_Width = m_Height = 0;
			m_PackTarget = string.Empty;
			m_SourcePath = string.Empty;
			m_Type = PackingType.Bitmap;
			m_SR = m_SG = m_SB = m_SA = 0;
			Init();
		}

		public override void Verify() {
			// Verify re-parses the whole header, so it reads from the current stream position and
			// needs the source positioned at the start.
			this.Init();
		}

		protected virtual void Init() {
			var br = new BinaryReader(this.Source);
			/* skip signature bytes */
			br.ReadByte(); 
			br.ReadByte();			
			br.ReadByte(); 
			br.ReadByte();
			br.ReadByte(); // skip signature
			// The five bytes above are skipped unchecked, so the type byte is always the sixth
			// byte of the source.
			this.m_Type = (PackingType)br.ReadByte();
			// The four color bytes exist only for SolidColor records, stored alpha first; any
			// other type goes straight to the strings, so a wrong type byte shifts every later
			// field.
			if (this.m_Type == PackingType.SolidColor) {
				this.m_SA = br.ReadByte();
				this.m_SR = br.ReadByte();
				this.m_SG = br.ReadByte();
				this.m_SB = br.ReadByte();
			}
			// Strings are read as BinaryReader length-prefixed strings, followed by four 32-bit
			// little-endian integers for the rectangle within the pack target.
			this.m_PackTarget = br.ReadString();
			this.m_SourcePath = br.ReadString();
			this.m_X = br.ReadInt32();
			this.m_Y = br.ReadInt32();
			this.m_Width = br.ReadInt32();
			this.m_Height = br.ReadInt32();
		}

		/// <summary>
		/// Indicates how the image is packaged
		/// </summary>
		public PackingType PackingType {
			get {
				return m_Type;
			}
		}

		/// <summary>
		/// If this is a solid color only pack, indicates the red component of the color
		/// </summary>
		public byte Red {
			get {
				return m_SR;
			}
		}

		/// <summary>
		/// If this is a solid color only pack, indicates the green component of the color
		/// </summary>
		public byte Green {
			get {
				return m_SG;
			}
		}

		/// <summary>
		/// If this is a solid color only pack, indicates the blue component of the color
		/// </summary>
		public byte Blue {
			get {
				return m_SB;
			}
		}

		/// <summary>
		/// If this is a solid color only pack, indicates the alpha component of the color
		/// </summary>
		public byte Alpha {
			get {
				return m_SA;
			}
		}

		/// <summary>
		/// Indicates which pack target this image is contained in
		/// </summary>
		public string PackTarget {
			get {
				return m_PackTarget;
			}
		}

		/// <summary>
		/// Indicates which path contained the original source asset
		/// </summary>
		public string SourcePath {
			get {
				return m_SourcePath;
			}
		}

		/// <summary>
		/// Indicates the X position within the pack target for this asset
		/// </summary>
		public int X {
			get {
				return m_X;
			}
		}


		/// <summary>
		/// Indicates the Y position within the pack target for this asset
		/// </summary>
		public int Y {
			get {
				return m_Y;
			}
		}

		public override int Width {
			get {
				return this.m_Width;
			}
		}

		public override int Height {
			get {
				return this.m_Height;
			}
		}

		public override bool SupportsAnimation {
			get {
				return false;
			}
		}

		/// <summary>
		/// Disposing the source here means Init or Verify can no longer read it when the owner
		/// disposes source streams.
		/// </summary>
		internal override void OnCompleteInit() {
			base.OnCompleteInit();
			/* destory the source immediatly once we have our image (attempt to reduce memory usage) */
			if (Owner.DisposeSourceStreams &&
				LoaderContext.Source != null) {
				LoaderContext.Source.Dispose();
			}
		}

		/// <summary>
		/// Throws a NullReferenceException if the loader context is not a
		/// PackedImageAssetLoaderContext, since the cast yields null.
		/// </summary>
		public object Brush {
			get {
				return (this.LoaderContext as PackedImageAssetLoaderContext).Brush;
			}
			set {
				(this.LoaderContext as PackedImageAssetLoaderContext).Brush = value;
			}
		}
	}

	internal class PackedImageAssetLoaderContext : AssetLoaderContext {
		/// <summary>
		/// Held weakly so the cached brush can be collected; readers must handle null even after a
		/// set.
		/// </summary>
		WeakReference m_Brush;

		public PackedImageAssetLoaderContext(IAssetLoader loader, AssetRecord rec, Stream source)
			: base(loader, rec, source) {

		}

		public object Brush {
			get {
				if (m_Brush == null) {
					return null;
				}
				return m_Brush.Target;
			}
			set {
				m_Brush = new WeakReference(value);
			}
		}
	}
}
