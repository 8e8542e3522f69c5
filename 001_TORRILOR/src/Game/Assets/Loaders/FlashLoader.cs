/*
 * Recognises Flash content either by its .swf extension or by a three-byte header, and wraps it in
 * a FlashAsset. Loading does no parsing: it only swaps the context's source stream and records an
 * OK result. Type detection tries the extension first. It then falls back to peeking at the three
 * bytes at the stream's current position, and the stream's position is left unchanged.
 */
namespace TORRILOR.Game.Assets.Loaders {
	using System;
	using System.IO;
	using TORRILOR.Game.Assets;
	using TORRILOR.Game.Assets.Types;
	using TORRILOR.Util;

	/// <summary>
	/// A loader for Adobe Flash (.swf) files
	/// </summary>
	public class FlashLoader : IAssetLoader {
		/// <summary>
		/// Two accepted three-byte header signatures; VerifyData accepts the data if the peeked
		/// bytes match either one.
		/// </summary>
		private readonly static Byte[] swfSig = { 0x46, 0x57, 0x53 };
		private readonly static Byte[] cwfSig = { 0x43, 0x57, 0x53 };

		#region IAssetLoader implementation
		/// <see cref="IAssetLoader.Priority"/>
		public LoaderPriority Priority {
			get {
				return LoaderPriority.Low;
			}
		}

		/// <see cref="IAssetLoader.Create"/>
		public Asset Create(AssetManager owner, AssetRecord rec, Stream source) {
			return new FlashAsset(owner, new AssetLoaderContext(this, rec, source));
		}

		/// <see cref="IAssetLoader.Load"/>
		public void Load(Asset asset) {
			// Load is ReLoad using the asset's current source, so both paths end with an OK
			// result.
			this.ReLoad(asset, asset.Source);
		}

		/// <see cref="IAssetLoader.ReLoad"/>
		public void ReLoad(Asset asset, Stream source) {
			asset.LoaderContext.UpdateSource(source);
			asset.SetLastLoadResult(AssetRecordLoadResultCode.OK, string.Empty);
		}

		/// <see cref="IAssetLoader.DetermineAssetType"/>
		public AssetType DetermineAssetType(String assetId, String path, Stream source, Boolean verifyData) {
			/* test the extension */
			if (FileFolderUtil.MatchFileExtension(path, ".swf")) {
				if (verifyData) {
					VerifyData(source);
				}
				return AssetType.Flash;
			}
			/* test the data signature */
			if ((source != null) && 
				VerifyData(source)) {
				return AssetType.Flash;
			}
			return AssetType.Unknown;
		}

		private Boolean VerifyData(Stream source) {
			// The reader is not disposed, since disposing a BinaryReader closes the underlying
			// stream, which the caller still needs.
			var br = new BinaryReader(source);
			var pos = source.Position;
			var sig = br.ReadBytes(3);
			// The position is restored after the peek so that later readers start where the caller
			// left the stream.
			source.Position = pos;
			if (StreamUtil.MatchBytes(sig, swfSig)) {
				return true;
			}
			if (StreamUtil.MatchBytes(sig, cwfSig)) {
                return true;
            }
			return false;
        }

		/// <see cref="IAssetLoader.Supports"/>
		public Boolean Supports(AssetType type) {
			return type == AssetType.Flash;
		}
		#endregion
	}
}
