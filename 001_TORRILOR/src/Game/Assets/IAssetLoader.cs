/*
 * Contract that each loader implements: a priority, type detection from path and stream, asset
 * creation, and loading or reloading from a stream.
 */
using System.IO;

namespace TORRILOR.Game.Assets
{
	public interface IAssetLoader
	{
		LoaderPriority Priority { get; }

		Asset Create( AssetManager owner, AssetRecord rec, Stream source );

		bool Supports( AssetType type );

		AssetType DetermineAssetType( string assetId, string path, Stream source, bool verifyData );

		void Load( Asset asset );

		void ReLoad( Asset asset, Stream source );
	}

	/// <summary>
	/// Lowest is -1, so Low sits at 0; BinaryLoader uses Lowest, ImageLoader High,
	/// PackedImageLoader Critical.
	/// </summary>
	public enum LoaderPriority
	{
		Lowest = -1,
		Low = 0,
		Normal = 1,
		High = 2,
		Critical = 3
	}
}
