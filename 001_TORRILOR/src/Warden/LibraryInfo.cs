namespace TORRILOR.Warden
{
    /// <summary>
    /// A library loaded into the client process: its file name and the SHA-1 hash of the file.
    /// </summary>
    public sealed class LibraryInfo
    {
        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="name">The module file name.</param>
        /// <param name="shaHash">The lower-case hex SHA-1 of the module file, or null when it cannot be read.</param>
        public LibraryInfo(string name, string shaHash)
        {
            Name = name;
            SHAHash = shaHash;
        }

        /// <summary>
        /// The module file name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The lower-case hex SHA-1 of the module file, or null when it cannot be read.
        /// </summary>
        public string SHAHash { get; private set; }
    }
}
