using System.Collections.Generic;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets
{
	/// <summary>
	/// Comparer to sort loaders by their priority.
	/// </summary>
	public class AssetLoaderComparer : IComparer<IAssetLoader>
	{
		#region IComparer<IAssetLoader> Members

		/// <summary>
		/// Compares the loaders by thier priority.
		/// </summary>
		/// <param name="x">Loader to compare.</param>
		/// <param name="y">Loader to compare.</param>
		/// <returns>Less than 0 if X is higher than y, 0 if x==y and more than 0 if x is less than y</returns>
		public int Compare(IAssetLoader x, IAssetLoader y)
		{
			// Higher priority sorts first; equal priorities compare as 0, so their order is not
			// fixed.
			if (x.Priority > y.Priority)
				return -1;
			return (x.Priority < y.Priority) ? 1 : 0;
		}

		#endregion
	}
}
