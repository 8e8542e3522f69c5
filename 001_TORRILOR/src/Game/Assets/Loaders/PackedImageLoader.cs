/*
 * Highest-priority loader for packed images, recognised by a .pack extension or by a signature at
 * the start of the stream. Create pairs a PackedImageAsset with its own
 * PackedImageAssetLoaderContext. Load and ReLoad only rebind the source and record OK. Detection
 * errors are swallowed and give Unknown.
 */
using System;
using System.IO;

using TORRILOR.Game.Assets.Types;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Loaders
{
	public class PackedImageLoader : IAssetLoader
	{
		private static readonly byte[] packSig = { 0x50, 0x41, 0x43, 0x4B };

		#region IAssetLoader Members

		public LoaderPriority Priority
		{
			get { return LoaderPriority.Critical; }
		}

		public Asset Create( AssetManager owner, AssetRecord rec, Stream source )
		{
			return new PackedImageAsset( owner, new PackedImageAssetLoaderContext( this, rec, source ) );
		}

		public void Load( Asset asset )
		{
			ReLoad( asset, asset.Source );
		}

		public void ReLoad( Asset asset, Stream source )
		{
			asset.LoaderContext.UpdateSource( source );
			asset.SetLastLoadResult( AssetRecordLoadResultCode.OK, string.Empty );
		}

		public AssetType DetermineAssetType( string assetId, string path, Stream source, bool verifyData )
		{
			try
			{
				if ( StringUtil.MatchText( Path.GetExtension( path ), ".pack" ) )
				{
					// With the extension matched, the signature check's answer is discarded. Only
					// an exception, caught below, turns the result into Unknown.
					if ( verifyData )
						VerifyData( source );

					return AssetType.PackedImage;
				}

				if ( source != null )
					if ( VerifyData( source ) )
						return AssetType.PackedImage;
			}
			catch ( Exception e )
			{
				TORRILOR.Util.ExceptionUtil.Swallow( e );
			}

			return AssetType.Unknown;
		}

		protected bool VerifyData( Stream source )
		{
			BinaryReader reader = new BinaryReader( source );

			// The read position is put back afterwards, so detection leaves the stream where the
			// caller had it; a non-seekable stream throws here instead.
			long pos = source.Position;
			byte[] sig = reader.ReadBytes( 8 );
			source.Position = pos;

			if ( StreamUtil.MatchBytes( sig, packSig ) )
				return true;
			return false;
		}

		public bool Supports( AssetType type )
		{
			return ( type == AssetType.PackedImage );
		}

		#endregion
	}
}
