/*
 * Contract for an enumerable table of asset records keyed by asset id. Find reports success as a
 * bool and hands the record back through its out parameter.
 */
using System.Collections.Generic;

namespace TORRILOR.Game.Assets
{
	public interface IAssetIDTable : IEnumerable<AssetRecord>
	{
		bool Find( string assetID, out AssetRecord rec );

		bool Contains( string assetID );

		void Add( string assetID, AssetType type, string path, string orignalPath );

		void Add( string assetID, AssetType type, string path, string orignalPath, bool allowUpdate );

		void Update( AssetRecord rec );

		void Clear();

		void CopyTo( IAssetIDTable table );

		int Count { get; }
	}

}
