namespace TORRILOR.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// A uniquely named file in the temp folder (FileFolderUtil's), deleted on Dispose. The file
    /// itself is not created: the owner writes it at Path.
    /// </summary>
    public sealed class TempFile : IDisposable
    {
        private readonly string m_Path;
        private bool m_bDisposed;

        /// <summary>
        /// Picks a new file name in the temp folder.
        /// </summary>
        /// <param name="group">The sub folder to put the file in; null or empty for the temp folder itself.</param>
        /// <param name="postFix">Appended to the file name, usually an extension such as ".swf"; may be null.</param>
        public TempFile(string group, string postFix)
        {
            string folder = StorageProviderFactory.GetFolder(StorageProviderFactory.StorageType.Temp);
            if (!string.IsNullOrEmpty(group))
            {
                folder = System.IO.Path.Combine(folder, StorageProviderFactory.SafeFileName(group));
                Directory.CreateDirectory(folder);
            }
            m_Path = System.IO.Path.Combine(folder, Guid.NewGuid().ToString("n") + postFix);
        }

        /// <summary>
        /// The full path of the file.
        /// </summary>
        public string Path
        {
            get { return m_Path; }
        }

        /// <summary>
        /// True once Dispose has run.
        /// </summary>
        public bool IsDisposed
        {
            get { return m_bDisposed; }
        }

        /// <summary>
        /// Deletes the file if it exists; a file still in use is left behind.
        /// </summary>
        public void Dispose()
        {
            if (m_bDisposed)
            {
                return;
            }
            m_bDisposed = true;

            try
            {
                if (File.Exists(m_Path))
                {
                    File.Delete(m_Path);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
