/*
 * Base for image loaders that decides whether a path or stream is an image, first by file
 * extension and then by the stream's leading bytes. Subclasses supply Create and Load, while
 * ReLoad here only rebinds the asset's source. Detection swallows any exception and answers
 * Unknown.
 */
using System;
using System.IO;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Loaders
{
	public abstract class ImageLoader : IAssetLoader
	{
		/// <summary>
		/// VerifyData compares these in the order PNG, BMP, JPEG, GIF against up to eight bytes
		/// read from the stream.
		/// </summary>
		private static readonly byte[] pngSig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		private static readonly byte[] bmpSig = { 0x42, 0x4D };
		private static readonly byte[] jpegSig = { 0xFF, 0xD8, 0xFF, 0xE0 };
		private static readonly byte[] gifSig = { 0x47, 0x49, 0x46 };

		#region IAssetLoader Members

		public LoaderPriority Priority
		{
			get { return LoaderPriority.High; }
		}

		public abstract Asset Create( AssetManager owner, AssetRecord rec, Stream source );

		public abstract void Load( Asset asset );

		public virtual void ReLoad( Asset asset, Stream source )
		{
			asset.LoaderContext.UpdateSource( source );
		}

		public AssetType DetermineAssetType( string assetId, string path, Stream source, bool verifyData )
		{
			try
			{
				string ext = Path.GetExtension( path );

				if ( StringUtil.MatchText( ext, ".png" ) ||
					StringUtil.MatchText( ext, ".bmp" ) ||
					StringUtil.MatchText( ext, ".jpg" ) ||
					StringUtil.MatchText( ext, ".jpeg" ) ||
					StringUtil.MatchText( ext, ".gif" ) )
				{
					// With a known extension the signature result is ignored, so mismatched bytes
					// still give Image. Only an exception from the read ends in Unknown, for
					// example when the source is null.
					if ( verifyData )
						VerifyData( source );

					return AssetType.Image;
				}

				if ( source != null )
					if ( VerifyData( source ) != AssetImageType.Unknown )
						return AssetType.Image;
			}
			catch ( Exception e )
			{
				TORRILOR.Util.ExceptionUtil.Swallow( e );
			}

			return AssetType.Unknown;
		}

		protected AssetImageType VerifyData( Stream source )
		{
			BinaryReader reader = new BinaryReader( source );

			// The position is saved and restored, so probing leaves the stream where the caller
			// had it. A stream shorter than eight bytes just yields fewer bytes.
			long pos = source.Position;
			byte[] sig = reader.ReadBytes( 8 );
			source.Position = pos;

			if ( StreamUtil.MatchBytes( sig, pngSig ) )
				return AssetImageType.PNG;

			if ( StreamUtil.MatchBytes( sig, bmpSig ) )
				return AssetImageType.BMP;

			if ( StreamUtil.MatchBytes( sig, jpegSig ) )
				return AssetImageType.JPEG;

			if ( StreamUtil.MatchBytes( sig, gifSig ) )
				return AssetImageType.GIF;

			return AssetImageType.Unknown;
		}

		public bool Supports( AssetType type )
		{
			return ( type == AssetType.Image );
		}

		#endregion
	}
}
