namespace TORRILOR.Warden
{
    /// <summary>
    /// A running process as the detectors see it: its name and the SHA-1 hash of its image file.
    /// </summary>
    public sealed class ProcessInfo
    {
        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="name">The process name, without extension.</param>
        /// <param name="shaHash">The lower-case hex SHA-1 of the image file, or null when it cannot be read.</param>
        public ProcessInfo(string name, string shaHash)
        {
            Name = name;
            SHAHash = shaHash;
        }

        /// <summary>
        /// The process name, without extension.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The lower-case hex SHA-1 of the image file, or null when it cannot be read.
        /// </summary>
        public string SHAHash { get; private set; }
    }
}
