/*
 * Builds a case-insensitive index from asset path to the quality variants that exist for it, then
 * rewrites matching records in an asset ID table so their paths point into a variant subfolder.
 * AddIndex must run first to fill the index from a binary asset; AssignAssetRedirectFlags then
 * reads the index and the current graphics quality and pushes each changed record back through
 * AssetManager.UpdateRecord.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Util;
using System.IO;
using TORRILOR.Game.Assets.Types;

namespace TORRILOR.Game.Assets
{
	public class AssetPathRedirector
	{
		/// <summary>
		/// Maps an asset path or ID to the union of RedirectGroup flags read for it; one path can
		/// gather several flags across entries.
		/// </summary>
		private Dictionary<string, RedirectGroup> m_Index;

		public AssetPathRedirector()
		{
			this.Enabled = true;
			m_Index = new Dictionary<string, RedirectGroup>(StringComparer.OrdinalIgnoreCase);
		}

		public bool Enabled { get; set; }

		public void AddIndex(BinaryAsset asset)
		{
			DebugUtil.AssertNotNull(asset);

			BinaryReader reader = new BinaryReader(asset.Source);

			uint magicNum = reader.ReadUInt32();
			byte version = reader.ReadByte();

			// The rest of the stream is a run of string pairs, quality then path, read until the
			// end of the stream.
			while (reader.BaseStream.Position < reader.BaseStream.Length)
			{
				string quality = reader.ReadString();
				string path = reader.ReadString();

				// A path is first added with no flags so the |= below always has an entry to
				// combine into.
				if (!m_Index.ContainsKey(path))
					m_Index.Add(path, RedirectGroup.None);

				if (StringUtil.MatchText(quality, "packed"))
					m_Index[path] |= RedirectGroup.Packed;
				else if (StringUtil.MatchText(quality, "lpacked"))
					m_Index[path] |= RedirectGroup.LPacked;
				else if (StringUtil.MatchText(quality, "med"))
					m_Index[path] |= RedirectGroup.Med;
				else if (StringUtil.MatchText(quality, "low"))
					m_Index[path] |= RedirectGroup.Low;
			}
		}

		public void AssignAssetRedirectFlags(IAssetIDTable table)
		{
			if (!this.Enabled) return;

			foreach (AssetRecord rec in table)
			{
				RedirectGroup index;
				// Records whose asset ID is not in the index keep their path unchanged.
				if (!m_Index.TryGetValue(rec.AssetID, out index))
					continue;

				RedirectGroup match = RedirectGroup.None;

				GraphicsQuality qual = TORRILORApplication.Current.GraphicsQuality;

				// Later checks overwrite earlier ones, so the precedence is Low, then LPacked,
				// then Med, then Packed. For example, flags Packed|Low at a quality at or below
				// Low give Low and the prefix "low/".
				if ((index & RedirectGroup.Packed) != 0)
					match = RedirectGroup.Packed;
				if ((index & RedirectGroup.Med) != 0 &&
					qual <= GraphicsQuality.Auto1)
					match = RedirectGroup.Med;
				if ((index & RedirectGroup.LPacked) != 0 &&
					qual <= GraphicsQuality.Low)
					match = RedirectGroup.LPacked;
				if ((index & RedirectGroup.Low) != 0 &&
					qual <= GraphicsQuality.Low)
					match = RedirectGroup.Low;

				if (match != RedirectGroup.None)
				{
					string prefix = string.Empty;
					switch (match)
					{
						case RedirectGroup.Packed:
							prefix = "packed/";
							break;
						case RedirectGroup.LPacked:
							prefix = "lpacked/";
							break;
						case RedirectGroup.Low:
							prefix = "low/";
							break;
						case RedirectGroup.Med:
							prefix = "med/";
							break;
						case RedirectGroup.Med | RedirectGroup.Packed:
							break;
					}

					string fileName = StringUtil.RightOf(rec.Path, "/", /*trim*/ true);
					AssetRecord cpy = rec;

					// The first rewrite saves the untouched path, and each later run rebuilds from
					// it, so repeated calls never stack prefixes.
					if (string.IsNullOrEmpty(cpy.OrignalPath))
						cpy.OrignalPath = cpy.Path;

					// If the original is "ui/a.png" and the file name taken is "a.png", the result
					// is "ui/" + "low/" + "a.png".
					cpy.Path = cpy.OrignalPath.Substring(0, cpy.OrignalPath.Length - fileName.Length) + prefix + fileName;

					// cpy is a struct copy, so the table only changes here, and only for IDs it
					// already contains.
					AssetManager.FromService.UpdateRecord(cpy);
				}
			}
		}
	}
}
