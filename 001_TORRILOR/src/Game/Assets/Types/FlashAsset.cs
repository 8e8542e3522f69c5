/*
 * Wraps a Flash (SWF) asset: it copies the source data to a temporary .swf file and reads the SWF
 * header from that file to fill in version, frame rate, frame count and pixel size. Init runs in
 * the constructor and again on each Verify, and LocalFilePath exposes the temp file for use by
 * path.
 */
using System;

using TORRILOR.IO;
using TORRILOR.Util;
using System.IO;
using TORRILOR.Service;

namespace TORRILOR.Game.Assets.Types
{
	public sealed class FlashAsset : VisualAsset
	{
		private TempFile m_TmpFile;
		private byte m_Version;
		private float m_FrameRate;
		private int m_FrameCount;
		private int m_Width;
		private int m_Height;

		public FlashAsset(AssetManager owner, AssetLoaderContext context)
			: base(owner, context)
		{
			Init();
		}

		public string LocalFilePath { get { return m_TmpFile.Path; } }
		public override int Width { get { return m_Width; } }
		public override int Height { get { return m_Height; } }
		public byte Version { get { return m_Version; } }
		public float FrameRate { get { return m_FrameRate; } }
		public int FrameCount { get { return m_FrameCount; } }

		public override void Verify()
		{
			Init();
			return;
		}

		public override bool SupportsAnimation { get { return true; } }

		private void Init()
		{
			// Placeholder values; each is overwritten once the header is parsed.
			m_Version = 4;
			m_FrameRate = 12.0f;
			m_Width = 100;
			m_Height = 100;

			// Each call makes a new temp file and replaces the previous reference.
			m_TmpFile = new TempFile(string.Empty, ".swf");
			FileFolderUtil.WriteToFile(m_TmpFile.Path, this.Source);

			using (FileStream fs = new FileStream(m_TmpFile.Path, FileMode.Open, FileAccess.Read))
			{
				SwfReader reader = new SwfReader(fs);
				SwfHeader header = new SwfHeader(reader);
				m_Version = header.Version;
				m_FrameRate = header.FrameRate;
				m_FrameCount = header.FrameCount;
				// SWF frame sizes are stored in twips, so they are converted to pixels here.
				m_Width = SwfReader.TwipsToPixels(header.FrameSize.Width);
				m_Height = SwfReader.TwipsToPixels(header.FrameSize.Height);
			}
		}
	}
}
