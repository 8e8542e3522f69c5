namespace TORRILOR.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// A single storage item that can be created, opened and deleted, and that reports outside
    /// changes through Changed.
    /// </summary>
    public interface IStorageProvider : IDisposable
    {
        /// <summary>
        /// Invoked when the underlying storage changes.
        /// </summary>
        event EventHandler Changed;

        /// <summary>
        /// Creates the underlying storage but does not open it.
        /// </summary>
        /// <param name="optional">Optional parameters given to the underlying storage create.</param>
        /// <returns>Null if failure, otherwise a stream representing the newly created item</returns>
        Stream Create(params object[] optional);

        /// <summary>
        /// Opens the underlying storage
        /// </summary>
        /// <returns>Null if failure, otherwise a readable and writeable stream.</returns>
        Stream Open();

        /// <summary>
        /// Deletes the underlying storage
        /// </summary>
        void Delete();
    }
}
