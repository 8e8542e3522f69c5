using System.IO;
using TORRILOR.IO;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Types {
    /// <summary>
    /// Represents a binary file
    /// </summary>
    public class BinaryAsset : Asset {
        /// <summary>
        /// Created on first request by GetAsTempLocalFilePath; this asset owns it and releases it
        /// in Dispose.
        /// </summary>
        private TempFile m_TempFile;

        internal BinaryAsset(AssetManager owner, AssetLoaderContext context)
            : base(owner, context) {
        }

        protected override void Dispose(bool disposing) {
            // The temp file is released on both dispose paths, before base cleanup runs.
            if (m_TempFile != null && !m_TempFile.IsDisposed) {
                m_TempFile.Dispose();
                m_TempFile = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the path to the actual file
        /// </summary>
        /// <param name="group">The group to put the temp file in</param>
        /// <param name="postFix">The postfix of the temp file (optional)</param>
        public string GetAsTempLocalFilePath(string group, string postFix) {
            DebugUtil.AssertNotNull(this.Source);
            // The copy is made only once; later calls return the same path, even with a different
            // group or postFix, until the temp file is disposed.
            if (m_TempFile == null || m_TempFile.IsDisposed) {
                m_TempFile = new TempFile(group, postFix);
                // The stream is closed before the path is returned, so callers can open the
                // finished file.
                using (FileStream fs = File.Create(m_TempFile.Path)) {
                    StreamUtil.CopyTo(this.Source, fs);
                    fs.Flush();
                    DebugUtil.Assert(File.Exists(m_TempFile.Path), "expected file to exist!");
                }
            }
            return m_TempFile.Path;
        }
    }
}
