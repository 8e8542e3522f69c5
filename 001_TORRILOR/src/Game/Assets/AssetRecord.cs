/*
 * Holds the value types that describe one entry of the asset ID table and the outcome of its last
 * load. Because both are structs, any change made to a record read from a table stays local until
 * it is written back, for example through an Update call.
 */
using System;
using TORRILOR;
using TORRILOR.Skinning;
using TORRILOR.Util;
using System.Diagnostics;
using System.ServiceModel.Description;

namespace TORRILOR.Game.Assets
{
	public struct AssetRecordLoadResult
	{
		public AssetRecordLoadResultCode Code;
		public string Details;

		public AssetRecordLoadResult(AssetRecordLoadResultCode result, string details)
		{
			this.Code = result;
			this.Details = details;
		}
		/// <summary>
		/// Default outcome for a record that has not been loaded yet.
		/// </summary>
		public static readonly AssetRecordLoadResult Empty = new AssetRecordLoadResult(AssetRecordLoadResultCode.None, string.Empty);

	}

	/// <summary>
	/// Defines a record of an item in the asset table.
	/// </summary>
	[DebuggerDisplay("AssetRecord: {AssetID}")]
	public struct AssetRecord
	{
		/// <summary>
		/// Chaining to this() zeroes every property first, so Scale starts false. Records default
		/// to MemoryOnly caching, which GetAsset uses whenever the caller leaves the option
		/// unspecified.
		/// </summary>
		public AssetRecord(string assetID, AssetType type, string path, string orgPath)
			: this()
		{
			this.AssetID = assetID;
			this.AssetType = type;
			this.Path = path;
			this.OrignalPath = orgPath;
			this.CRC = 0;
			this.CacheOption = CacheOptions.MemoryOnly;
			this.CacheTTL = CacheTimeToLive.Unspecified;
			this.LastLoadResult = AssetRecordLoadResult.Empty;

			this.AssetHint = AssetHints.PreserveVector;
		}

		public Uri Uri
		{
			// Built again on each access from the skin-resolved path, so a relative or malformed
			// path makes the Uri constructor throw.
			get { return new Uri(this.ResolvedPath); }
		}

		public string AssetID { get; set; }
		public AssetType AssetType { get; set; }
		public AssetHints AssetHint { get; set; }

		public CacheOptions CacheOption { get; set; }
		public CacheTimeToLive CacheTTL { get; set; }

		public string Path { get; set; }
		/// <summary>
		/// Empty until a redirect saves the unredirected path here.
		/// </summary>
		public string OrignalPath { get; set; }
		public uint CRC { get; set; }

		public bool Scale { get; set; }
		/// <summary>
		/// Gets the skinning resolved value of the expanded path.
		/// </summary>
		public string ResolvedPath
		{
			get
			{
				string path = this.Path;
				// With no current skin the stored path is returned as is.
				if (Skin.Current != null)
					path = Skin.Current.ResolvePropertyValue(path, null);
				return path;
			}
		}

		public AssetRecordLoadResult LastLoadResult { get; set; }
	}
}
