/*
 * Low-priority loader for sound assets, recognised by a .wav extension or by two signatures in the
 * stream's first twelve bytes. Create gives SoundAsset a plain AssetLoaderContext. Load and ReLoad
 * only rebind the source and record OK. Detection errors are swallowed and give Unknown.
 */
using System;
using System.IO;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Loaders
{
	public class SoundLoader : IAssetLoader
	{
		private static readonly byte[] riffSig = { 0x52, 0x49, 0x46, 0x46 };
		private static readonly byte[] waveSig = { 0x57, 0x41, 0x56, 0x45 };

		#region IAssetLoader Members

		public LoaderPriority Priority
		{
			get { return LoaderPriority.Low; }
		}

		public Asset Create( AssetManager owner, AssetRecord rec, Stream source )
		{
			return new SoundAsset( owner, new AssetLoaderContext( this, rec, source ) );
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
				// The image and pack loaders test Path.GetExtension; here the whole path goes to
				// FileFolderUtil.MatchFileExtension.
				if ( FileFolderUtil.MatchFileExtension( path, ".wav" ) )
				{
					if ( verifyData )
						VerifyData( source );

					return AssetType.Sound;
				}

				// Without the extension, a stream must pass both signature checks to count as
				// Sound.
				if ( source != null )
					if ( VerifyData( source ) )
						return AssetType.Sound;
			}
			catch ( Exception e )
			{
				TORRILOR.Util.ExceptionUtil.Swallow( e );
			}

			return AssetType.Unknown;
		}

		private bool VerifyData( Stream source )
		{
			BinaryReader reader = new BinaryReader( source );

			long pos = source.Position;
			// Twelve bytes are read so that both checks have data. The second check passes 8 to
			// MatchBytes along with waveSig, and both checks must succeed.
			byte[] sig = reader.ReadBytes( 12 );
			source.Position = pos;

			if ( StreamUtil.MatchBytes( sig, riffSig ) && StreamUtil.MatchBytes( sig, 8, waveSig ) )
				return true;
			return false;
		}

		public bool Supports( AssetType type )
		{
			return ( type == AssetType.Sound );
		}

		#endregion
	}
}
